using strange.extensions.command.impl;

namespace MainScene
{
	/// <summary>
	/// Runs at launch, before the mediators register: loads the player and the leaderboard from
	/// the game server. A player without a name is asked for one.
	/// </summary>
	public class StartCommand : Command
	{
		public static string UserName;
		public static double OfflineReward;

		[Inject] public IHeroModel hero { get; set; }
		[Inject] public IHeroSkillStatusModel skills { get; set; }
		[Inject] public IMonsterModel monster { get; set; }
		[Inject] public IPartnersModel partners { get; set; }
		[Inject] public IPropsMode props { get; set; }

		public override void Execute()
		{
			ServerIO.PlayerState state = ServerIO.LoadPlayer();
			if(state != null)
			{
				UserName = state.Name;
				OfflineReward = state.OfflineReward;
				if(state.Hero != null)
				{
					hero.SyncServerData(state.Hero);
				}
				if(state.Skills != null)
				{
					skills.SyncServerData(state.Skills);
				}
				if(state.Monster != null)
				{
					monster.SyncServerData(state.Monster);
				}
				if(state.Props != null)
				{
					props.SyncServerData(state.Props);
				}
				if(state.Partners != null)
				{
					foreach(ServerPartnersModel p in state.Partners)
					{
						partners.SyncServerData(p);
					}
				}
			}
			ServerIO.LoadTopList();
			if(string.IsNullOrEmpty(UserName))
			{
				SetUserName.Show();
			}
		}
	}
}
