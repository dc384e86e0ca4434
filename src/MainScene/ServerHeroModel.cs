/*
 * Implements IHeroModel as a plain value holder: every property has a public getter and setter
 * with no derivation, and every method does nothing or returns false or 0. damage, next_damage and
 * upmoney are stored values here, rather than being computed from level as in HeroModel.
 */
using System.Collections.Generic;

namespace MainScene
{
	public class ServerHeroModel : IHeroModel
	{
		public ServerHeroModel()
		{			
		}

		#region IHeroModel implementation
		public int level
		{
			get;set;
		}

		public double damage
		{
			get;set;
		}
		public double next_damage
		{
			get;set;
		}
		public double upmoney
		{
			get;set;
		}
		public int critProbability{get;set;}

		public float critdamage{get;set;}

		public double copper
		{
			get;set;
		}

		public long ingot
		{
			get; set;
		}

		public long integration
		{
			get;set;
		}

		public long quakebit
		{
			get;set;
		}

		public HashSet<string> alivePartners
		{
			get;set;
		}

		public HashSet<string> deathPartners
		{
			get;set;
		}

		public HashSet<string> openPartners
		{
			get;set;
		}

		public HashSet<string> quakes
		{
			get;set;
		}

		public Dictionary<string, int> skillLevel
		{
			get;
			set;
		}

		public Dictionary<string, int> quakeLevel
		{
			get;set;
		}

		public void Uplevel()
		{
			
		}

		public void Uplevel(int level)
		{
			
		}

		public void UpSkillLevel(string id)
		{
			
		}

		public double multiUpMoney(int i)
		{
			return 0;
		}

		public void UpCopper(double cop)
		{
		}

		public void UpQuakebit(long bit)
		{
			
		}

		/// <summary>
		/// Always returns false and deducts nothing.
		/// </summary>
		public bool Buy(double cop)
		{
			return false;
		}

		public bool BuyQuake(long bit)
		{
			return false;
		}

		public bool BuyProps(long ig)
		{
			return false;
		}

		public void FlashPartners(IPartners pr)
		{
			
		}


		public void AddIngot(long num)
		{
			
		}

		public void ResetLevel(int c)
		{
			
		}

		/// <summary>
		/// Ignores hm; values change only when properties are set.
		/// </summary>
		public void SyncServerData(IHeroModel hm)
		{
			
		}
		#endregion

	}
}
