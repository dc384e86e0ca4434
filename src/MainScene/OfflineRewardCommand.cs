using strange.extensions.command.impl;

namespace MainScene
{
	/// <summary>
	/// Button i pays the offline reward i + 1 times.
	/// </summary>
	public class OfflineRewardCommand : Command
	{
		[Inject] public IHeroModel hero { get; set; }
		[Inject] public GameEvent.OfflineRewardEvent action { get; set; }
		[Inject] public int index { get; set; }

		public override void Execute()
		{
			if(action == GameEvent.OfflineRewardEvent.PickUp)
			{
				hero.UpCopper(StartCommand.OfflineReward * (index + 1));
			}
		}
	}
}
