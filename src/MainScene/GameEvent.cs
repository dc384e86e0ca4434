/*
 * Holds the action strings carried by the signals and one enum per event family. The strings are
 * compared by value, for example in ChallengeBossCommand, so their exact text matters. Each enum
 * counts from 0 in the order listed.
 */
namespace MainScene
{
	/// <summary>
	/// Event names and kinds carried by the signals.
	/// </summary>
	public static class GameEvent
	{
		public const string ATTACK_BOSS = "ATTACK_BOSS";
		public const string UP_HERO_LEVEL = "UP_HERO_LEVEL";
		public const string CHALLENGE_BOSS = "CHALLENGE_BOSS";
		public const string CHALLENGE_BOSS_FAILURE = "CHALLENGE_BOSS_FAILURE";
		public const string REWARD_COPPERS = "REWARD_COPPERS";

		public enum SkillEvent
		{
			Refresh,
			Buy,
			Uplevel,
			Use
		}

		public enum PartnersEvent
		{
			Refresh,
			Reset,
			Buy,
			Uplevel,
			Revival,
			Attack
		}

		public enum QuakeEvent
		{
			Refresh,
			Buy,
			Uplevel,
			AddQuakeBit
		}

		public enum OfflineRewardEvent
		{
			Show,
			PickUp
		}
	}
}
