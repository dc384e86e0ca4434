/*
 * Contract for the hero's state shared by the commands: they read level, damage and crit values
 * for hits, add to the partner and quake sets directly, and grant anything only after a Buy method
 * returns true.
 */
using System.Collections.Generic;

namespace MainScene
{
	/// <summary>
	/// Hero state: level, currencies, partner sets, quakes and skill levels.
	/// </summary>
	public interface IHeroModel
	{
		int level { get; }
		double damage { get; }
		double next_damage { get; }
		double upmoney { get; }
		int critProbability { get; set; }
		float critdamage { get; set; }
		double copper { get; }
		long ingot { get; }
		long integration { get; }
		long quakebit { get; }
		HashSet<string> alivePartners { get; set; }
		HashSet<string> deathPartners { get; set; }
		HashSet<string> openPartners { get; set; }
		HashSet<string> quakes { get; set; }
		Dictionary<string, int> quakeLevel { get; }
		Dictionary<string, int> skillLevel { get; }

		void Uplevel();
		void Uplevel(int uplevel);
		void UpSkillLevel(string skill_id);
		double multiUpMoney(int i);
		void UpCopper(double cop);
		void UpQuakebit(long bit);
		/// <summary>
		/// Buy, BuyQuake and BuyProps report whether the hero could pay; callers grant skills,
		/// partners, quakes, revivals or items only on true.
		/// </summary>
		bool Buy(double cop);
		bool BuyQuake(long bit);
		bool BuyProps(long ig);
		void FlashPartners(IPartners pr);
		void AddIngot(long num);
		void ResetLevel(int Checkpoint);
		void SyncServerData(IHeroModel hm);
	}
}
