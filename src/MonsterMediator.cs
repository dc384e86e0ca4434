/*
 * Runs the monster panel and the timed boss challenge. It wires view clicks to the boss attack
 * signal and refreshes the view on each boss HP signal. It also sets the challenge and give-up
 * actions, which dispatch start or failure and swap the two buttons. A 100 ms Heartbeat loop
 * counts up while a boss is shown, dispatches failure once the time limit passes and resets the
 * countdown. OnRemove drops the listeners and the loop.
 */
using MainScene;
using strange.extensions.mediation.impl;

public class MonsterMediator : Mediator {
    [Inject]
    public IMonsterModel model { get; set; }

    [Inject]
    public MonsterView view { get; set; }

    [Inject]
    public HeroActionSignal heroactionSignal { get; set; }

    [Inject]
    public UPBossHPSignal upbossHPSignal { get; set; }

    [Inject]
    public ChallengeBossSignal challengeBossSignal { get; set; }

    /// <summary>
    /// Milliseconds spent on the current boss, in steps of 100; 0 when nothing is being timed.
    /// </summary>
    private int Countdowntime;
    /// <summary>
    /// Checkpoint seen on the previous UpData; 0 means none has been seen yet.
    /// </summary>
    private int logCheckpoint;
    public override void OnRegister ()
	{
		Countdowntime = 0;
        logCheckpoint = 0;
        view.init();
        view.clickSignal.AddListener(onClick);
        
        upbossHPSignal.AddListener(UpData);
        view.challengeBoss = () => {
            challengeBossSignal.Dispatch(GameEvent.CHALLENGE_BOSS);
            view.HideChallengeBossBtn();
            view.ShowOutChallengeBossBtn();
        };

        view.outchallenge = () => {
            challengeBossSignal.Dispatch(GameEvent.CHALLENGE_BOSS_FAILURE);
            view.HideOutChallengeBossBtn();
            view.ShowChallengeBossBtn();
            Countdowntime = 0;
            ShowCountdown.HideETATime("BOSS");
        };
        Heartbeat.AddLoop(100, Countdown);

        UpData();
        // A player stored after a failed challenge gets the button back, as in play.
        if (model.challengeBossFailure)
        {
            view.ShowChallengeBossBtn();
        }
    }

	public override void OnRemove ()
	{
        view.clickSignal.RemoveListener(onClick);
        upbossHPSignal.RemoveListener(UpData);
        Heartbeat.DelLoop(100, Countdown);
    }

    private void onClick()
    {
        heroactionSignal.Dispatch(GameEvent.ATTACK_BOSS, 0);
    }

    private void UpData()
    {
        if(logCheckpoint==0)
        {
            // The first call only records the checkpoint, so no switch happens on register.
            logCheckpoint = model.SmallCheckpoint;
        }
        // A changed checkpoint outside a failed challenge rolls a new monster and plays the copper
        // burst.
        if (logCheckpoint != model.SmallCheckpoint && !model.challengeBossFailure)
        {
            view.SwitchBoss();
            view.BoomEffect();
        }

        view.UpdateData(model);
        // Leaving a boss outside a failed challenge hides both buttons and stops the timer.
        if (!model.isBOSS && !model.challengeBossFailure)
        {
            view.HideChallengeBossBtn();
            view.HideOutChallengeBossBtn();
            Countdowntime = 0;
            ShowCountdown.HideETATime("BOSS");
        }
        logCheckpoint = model.SmallCheckpoint;
    }

    private void Countdown()
    {
        if(model.isBOSS)
            {
            Countdowntime+=100;
            // The limit is 30 seconds scaled by the buff percent, so a buff of 20 gives 36 s.
            ShowCountdown.ShowETATime("BOSS",(float)(30000*(1+GlobalProperty.GetBuff("17704")/100)/1000),Countdowntime / 1000f );
        }
        // This check runs every tick, but the count only grows while a boss is shown.
        if (Countdowntime > 30000*(1 + GlobalProperty.GetBuff("17704") / 100))
        {
            challengeBossSignal.Dispatch(GameEvent.CHALLENGE_BOSS_FAILURE);
            view.HideOutChallengeBossBtn();
            view.ShowChallengeBossBtn();
            Countdowntime = 0;
            ShowCountdown.HideETATime("BOSS");
        }
    }
}
