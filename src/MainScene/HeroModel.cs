/*
 * Keeps the player hero's progress: level, copper, ingot, quakebit and integration balances,
 * partner id sets and skill levels. Damage and upgrade cost come from level through exponential
 * formulas, and both single and multi-level upgrades charge copper scaled by buff "17202" from
 * GlobalProperty. The constructor stores itself in a static field, so the static s-prefixed
 * members act on the most recently constructed instance. ResetLevel pays quakebit from the reached
 * level before clearing progress, and SyncServerData overwrites the state from another IHeroModel.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Linq;

namespace MainScene
{
	public class HeroModel : IHeroModel
	{
		private int _level = 1;
		/// <summary>
		/// Set by every constructor call and dereferenced by the static members below, so those
		/// throw until a HeroModel exists.
		/// </summary>
		private static HeroModel self;

		public HeroModel()
		{
			_level = 1;
			critProbability = 2;
			critdamage = 2f;
			copper = 0;
			ingot = 0;
			integration = 0;
			openPartners = new HashSet<string>();
			alivePartners = new HashSet<string>();
			deathPartners = new HashSet<string>();
			quakes = new HashSet<string>();
			skillLevel = new Dictionary<string, int>();
			quakeLevel = new Dictionary<string, int>();
			self = this;
		}

		#region IHeroModel implementation

		public int level
		{
			get{return _level;}
		}

		public double damage
		{
			// Level 1 gives 10.9295 × e^0.0604 ≈ 11.61.
			get{return 10.9295 * Math.Exp(0.0604 * level);}
		}
		public double next_damage
		{
			get{return 10.9295 * Math.Exp(0.0604 * (level + 1));}
		}
		public double upmoney
		{
			// Base copper for one level at the current level: level 1 gives 5 × e^0.0745 ≈ 5.39,
			// before Uplevel scales it by buff "17202".
			get{return 5 * Math.Exp(0.0745 * level);}
		}

		public int critProbability{get;set;}

		public float critdamage{get;set;}

		public double copper
		{
			get;
			private set;
		}

		public long ingot
		{
			get;
			private set;
		}

		public long integration
		{
			get;
			private set;
		}

		public long quakebit
		{
			get;
			private set;
		}

		public HashSet<string> alivePartners
		{
			get;
			set;
		}

		public HashSet<string> deathPartners
		{
			get;
			set;
		}

		public HashSet<string> openPartners
		{
			get;
			set;
		}

		public HashSet<string> quakes
		{
			get;
			set;
		}

		public Dictionary<string, int> quakeLevel
		{
			get;
			private set;
		}

		public Dictionary<string, int> skillLevel
		{
			get;
			private set;
		}

		public void Uplevel()
		{
			double costcopper = upmoney * GlobalProperty.GetBuff("17202");
			// When copper is short, nothing changes and nothing is reported to the caller.
			if(copper >= costcopper)
			{
				copper -= costcopper;
				_level += 1;
			}
		}

		public void Uplevel(int uplevel)
		{
			double costcopper = multiUpMoney(uplevel) * GlobalProperty.GetBuff("17202");
			if(copper >= costcopper)
			{
				copper -= costcopper;
				_level += uplevel;
			}
		}

		public void UpSkillLevel(string skill_id)
		{
			if(!skillLevel.ContainsKey(skill_id))
			{
				skillLevel[skill_id] = 1;
			}
			else
			{
				skillLevel[skill_id] ++;
			}

		}

		/// <summary>
		/// Sums upmoney over i levels starting at the current one, as a geometric series with ratio
		/// Q = e^0.0745. At level 1 with i = 2: 5 × 1.0774 × (1 + 1.0774) ≈ 11.19, which matches
		/// 5.39 + 5.80. An i of 0 gives 0.
		/// </summary>
		public double multiUpMoney(int i)
		{
			double levelFactor = Math.Exp(0.0745 * level);
			double nextLevelFactor = Math.Exp(0.0745 * (level +1));
			double Q = nextLevelFactor / levelFactor;

			double P = 0;

			if(Q != 1) 
				P = (levelFactor - levelFactor * Math.Pow(Q,i))/(1 - Q);
			else
				P = levelFactor * i;
			return 5 * P;
		}

		public void UpCopper(double cop)
		{
			copper += cop;
		}

		public static void sUpCopper(double cop)
		{
			self.copper += cop;
		}

		public void UpQuakebit(long bit)
		{
			quakebit += bit;
		}

		public static void sUpQuakebit(long bit)
		{
			self.quakebit += bit;
		}

		public bool Buy(double cop)
		{
			// Spending exactly the whole balance is allowed; on false the balance is untouched.
			if(copper - cop >= 0)
			{
				copper -= cop;
				return true;
			}
			return false;
		}

		public bool BuyQuake(long bit)
		{
			if(quakebit - bit >= 0)
			{
				quakebit -= bit;
				return true;
			}
			return false;
		}

		public bool BuyProps(long ig)
		{
			if(ingot >= ig)
			{
				ingot -= ig;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only partners already in openPartners are filed, as dead or alive; filing an id in one
		/// set takes it out of the other.
		/// </summary>
		public void FlashPartners(IPartners pr)
		{
			if(openPartners.Contains(pr.id))
			{
				if(pr.isDeath)
				{
					deathPartners.Add(pr.id);
					alivePartners.Remove(pr.id);
				}
				else
				{
					alivePartners.Add(pr.id);
					deathPartners.Remove(pr.id);
				}
			}
		}

		public void AddIngot(long num)
		{
			ingot += num;
		}

		public static void sAddIngot(long num)
		{
			self.AddIngot(num);
		}

		public static long sIngot
		{
			get { return self.ingot; }
		}

		public void ResetLevel(int Checkpoint)
		{
			// The reward is doubled only when no partner is dead and at least one is alive.
			// Convert.ToInt64 rounds to nearest with ties to even, so level 15 at checkpoint 10
			// gives 2.5, which becomes 2, or 5 when doubled.
			if(deathPartners.Count > 0 || alivePartners.Count <= 0)
			{
				UpQuakebit(Convert.ToInt64((level * 0.1 + Checkpoint * 0.1)));
			}
			else
			{
				UpQuakebit(Convert.ToInt64((level * 0.1 + Checkpoint * 0.1) * 2));
			}
			// Runs after the reward because the reward reads level. Copper, ingot, integration,
			// quakes and quakeLevel are kept.
			_level = 1;
			openPartners.Clear();
			alivePartners.Clear();
			deathPartners.Clear();
			skillLevel.Clear();
		}

		public void SyncServerData(IHeroModel hm)
		{
			// The collections are taken by reference, so this model and hm share them afterwards.
			// critProbability and critdamage are not copied.
			_level = hm.level;
			copper = hm.copper;
			ingot = hm.ingot;
			integration = hm.integration;
			quakebit = hm.quakebit;
			openPartners = hm.openPartners;
			alivePartners = hm.alivePartners;
			deathPartners = hm.deathPartners;
			quakes = hm.quakes;
			quakeLevel = hm.quakeLevel;
			skillLevel = hm.skillLevel;
		}
		#endregion

	}
}
