/*
 * Pays the copper HitCommand dispatches on a kill, raised by buff 17706 read as a percent: 100
 * copper with 20 gives 120.
 */
using strange.extensions.command.impl;

namespace MainScene
{
	public class RewardCommand : Command
	{
		[Inject] public IHeroModel hero { get; set; }
		[Inject] public string action { get; set; }
		[Inject] public double reward { get; set; }

		public override void Execute()
		{
			if(action == GameEvent.REWARD_COPPERS)
			{
				hero.UpCopper(reward * (1 + GlobalProperty.GetBuff("17706") / 100));
			}
		}
	}
}
