/*
 * Feeds the info view an average damage per second. Damage signals add into a running total. Every
 * 1000 ms, Heartbeat averages that total with the previous average, resets the total and hands the
 * result to the view.
 */
using MainScene;
using strange.extensions.mediation.impl;

public class InfoMediator : Mediator {
    [Inject]
    public IHeroModel model { get; set; }

    [Inject]
    public IHeroSkillStatusModel skill_model { get; set; }

    [Inject]
    public IPartnersModel partners_model { get; set; }

    [Inject]
    public InfoView view { get; set; }
        
    [Inject]
    public DamageSignal damageSignal { get; set; }

    private double countDamage;

    private double AveDPS;

    public override void OnRegister ()
	{
        view.init(model,skill_model, partners_model);
		countDamage = 0;
		AveDPS = 0;

		damageSignal.AddListener(UpDamage);
		Heartbeat.AddLoop(1000,DamageCount);
	}

	public override void OnRemove ()
	{
		damageSignal.RemoveListener(UpDamage);
		Heartbeat.DelLoop(1000,DamageCount);
	}

	private void UpDamage(double damage)
	{
		this.countDamage += damage;
	}

	private void DamageCount()
	{
		// Each second halves the weight of older data, e.g. a previous average of 100 and 300 this
		// second give 200.
		AveDPS = (AveDPS+countDamage)/2;
		countDamage = 0;
		view.AveDPS = AveDPS; 
	}
}
