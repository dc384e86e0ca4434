/*
 * Implements IMonsterModel with settable properties and methods that do nothing.
 */
namespace MainScene
{
	public class ServerMonsterModel : IMonsterModel
	{
		public ServerMonsterModel()
		{			
		}

		#region IMonsterModel implementation
		public int id
		{
			get;set;
		}
		public int MaxSmallCheckpoint {
			get;set;
		}
		/// <summary>
		/// A plain property, unlike MonsterModel's incrementing setter. isBOSS and MaxHP are
		/// likewise stored, not derived.
		/// </summary>
		public int SmallCheckpoint {
			get;set;
		}
		public int BigCheckpoint {
			get;set;
		}
		public double HP {
			get;set;
		}
		public double MaxHP {
			get;set;
		}
		public bool isBOSS {
			get;set;
		}
		public bool challengeBossFailure {
			get;set;
		}
		public double RewardCopper {
			get;set;
		}

		public void ChallengeBoss()
		{
		}


		public void ChallengeBossFailure()
		{
		}

		public void ResetLevel()
		{
			
		}

		public void SyncServerData(IMonsterModel mm)
		{
		}
		#endregion

	}
}
