/*
 * Contract for the current monster and stage progress: HitCommand lowers HP, advances
 * SmallCheckpoint on a kill, and detects a new BigCheckpoint by comparing it before and after.
 */
namespace MainScene
{
	/// <summary>
	/// The current monster and the stage progression.
	/// </summary>
	public interface IMonsterModel
	{
		int id { get; set; }
		int MaxSmallCheckpoint { get; }
		int SmallCheckpoint { get; set; }
		int BigCheckpoint { get; }
		double HP { get; set; }
		double MaxHP { get; }
		double RewardCopper { get; }
		bool isBOSS { get; }
		bool challengeBossFailure { get; }

		void ChallengeBoss();
		void ChallengeBossFailure();
		void ResetLevel();
		void SyncServerData(IMonsterModel mm);
	}
}
