/*
 * Runs the monster model's boss challenge or its failure, chosen by comparing the injected action
 * string with the GameEvent constants, then dispatches UPBossHPSignal, even when the action
 * matches neither.
 */
using strange.extensions.command.impl;

namespace MainScene
{
	public class ChallengeBossCommand : Command
	{
		[Inject] public IMonsterModel monster { get; set; }
		[Inject] public UPBossHPSignal upbossHPSignal { get; set; }
		[Inject] public string action { get; set; }

		public override void Execute()
		{
			if(action == GameEvent.CHALLENGE_BOSS)
			{
				monster.ChallengeBoss();
			}
			else if(action == GameEvent.CHALLENGE_BOSS_FAILURE)
			{
				monster.ChallengeBossFailure();
			}
			upbossHPSignal.Dispatch();
		}
	}
}
