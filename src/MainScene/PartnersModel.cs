/*
 * Holds the partner catalogue and the partners the player owns. The catalogue is loaded from the
 * "PartnerConfig" protobuf config into a by-id map and into a list sorted by start price. All of
 * these collections are static, so each new PartnersModel reloads the catalogue and empties the
 * owned partners for every instance. The nested Partners class derives damage and upgrade cost
 * from a partner's reset level and tracks death by timestamp. On each Refresh it rebuilds the
 * GlobalProperty buffs bound to its id from the skills unlocked at that level.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace MainScene
{
	public class PartnersModel : IPartnersModel
	{
		private static Dictionary<string, PartnerConfig.PartnerConfig> partnerConfig = new Dictionary<string, PartnerConfig.PartnerConfig>();
		private static List<PartnerConfig.PartnerConfig> partnersTopByPrice= new List<PartnerConfig.PartnerConfig>();

		public PartnersModel()
		{
			var config = ReadProtoBuffConfig.ReadDataConfig<PartnerConfig.Partners>("PartnerConfig");
			playerPartners = new Dictionary<string, IPartners>();
			playerPartnerslist = new List<IPartners>();
			partnerConfig = new Dictionary<string, PartnerConfig.PartnerConfig>();
			partnersTopByPrice = new List<PartnerConfig.PartnerConfig>();
			foreach(var p in config.partnerConfig)
			{
				partnerConfig[p.id] = p;
				partnersTopByPrice.Add(p);
			}
			// Sorts by ascending startPrice, with nulls first.
			partnersTopByPrice.Sort((x,y) => { 
				if(x == null && y == null)
					return 0;
				if(x == null)
					return -1;
				if(y == null)
					return 1;
				if(x.startPrice < y.startPrice)
					return -1;
				else
					return 1;
			});
		}
		#region IPartnersModel implementation

		public void Reset()
		{
			playerPartnerslist.Clear();
			playerPartners.Clear();

		}

		/// <summary>
		/// The list mirrors this dictionary's values and is rebuilt whenever an entry is added.
		/// </summary>
		static Dictionary<string, IPartners> playerPartners = new Dictionary<string, IPartners>();

		static List<IPartners> playerPartnerslist = new List<IPartners>();

		public  void SyncServerData(IPartners ps)
		{
			if(!playerPartners.ContainsKey(ps.id))
			{
				// A new entry is built from ps first, so the constructor's config lookup and
				// Refresh run before the sync.
				playerPartners[ps.id] = new Partners(ps.id,ps.resetlevel,ps.level);
			}
			playerPartners[ps.id].SyncServerData(ps);
			playerPartnerslist.Clear();
			// The cast holds because this class only ever stores Partners.
			foreach(Partners p  in playerPartners.Values)
			{
				playerPartnerslist.Add(p);
			}
		}

		public  void Add(string id,int resetlevel,int level)
		{
			// An id that is already owned is ignored, and its level is kept.
			if(!playerPartners.ContainsKey(id))
			{
				playerPartners[id] = new Partners(id,resetlevel,level);
				playerPartnerslist.Clear();
				foreach(Partners p  in playerPartners.Values)
				{
					playerPartnerslist.Add(p);
				}
			}
		}

		public IPartners GetPlayerPartner(string id)
		{
			if(playerPartners.ContainsKey(id))
			{
				return playerPartners[id];
			}
			else
				return null;
		}


		public System.Collections.ObjectModel.ReadOnlyCollection<IPartners> GetPlayerPartnerList()
		{
			return playerPartnerslist.AsReadOnly();
		}

		public List<PartnerConfig.PartnerConfig> GetPartnerPriceList()
		{
			// Returns the shared list itself, so a caller's changes affect later calls.
			return partnersTopByPrice;
		}


		public PartnerConfig.PartnerConfig GetPartnerConfigById(string id)
		{
			if(partnerConfig.ContainsKey(id))
			{
				return partnerConfig[id];
			}
			else
				return null;
		}
		#endregion
		
		public class Partners : IPartners
		{
			/// <summary>
			/// id must be in the catalogue, or the indexer throws. Refresh applies the partner's
			/// buffs at once.
			/// </summary>
			public Partners(string id,int resetlevel,int level)
			{
				this.id = id;
				this.resetlevel = resetlevel;
				this.level = level;
				this.startDPS = partnerConfig[id].startDPS;
				this.startPrice = partnerConfig[id].startPrice;
				Refresh();
			}
			#region IPartners implementation
			private double startDPS;
			private double startPrice;
			public string id
			{
				get;
				private set;
			}

			public int level
			{
				get;
				private set;
			}
			public int resetlevel
			{
				get;
				private set;
			}
			public double damage 
			{
				get
				{ 
					// A resetlevel of 100 gives startDPS × e^2.1761 ≈ 8.81 × startDPS.
					return startDPS * Math.Exp(0.021761 * resetlevel);
				}
			}
			public double next_damage 
			{
				get
				{
					return startDPS * Math.Exp(0.021761 * (resetlevel + 1));
				}
			}

			public double damage_Boss
			{
				get
				{
					// resetlevel / 1000 is integer division, so below 1000 this equals damage, and
					// the extra term grows in steps of 1000.
					return damage + ((resetlevel / 1000) * (startDPS  * Math.Exp(21.761)) * 100);
				}
			} 
			public double upmoney 
			{
				get
				{
					return startPrice * Math.Exp(0.0723205 * resetlevel);
				}
			}

			public int pos
			{
				get;
				private set;
			}

			public bool isDeath
			{
				get{
					var time = DateTime.Now - ConstantValues.origin;
					// The partner is dead while the seconds since ConstantValues.origin, minus
					// DeathTime, have not passed ReviveTime. A DeathTime of 0, as Revive sets it,
					// counts from origin itself.
					if(time.TotalSeconds - DeathTime > ReviveTime())
						return false;
					else
						return true;
				}
			}

			public void setDeath()
			{
				DeathTime = (DateTime.Now - ConstantValues.origin).TotalSeconds;
			}

			public double DeathTime
			{
				get;
				private set;
			}

			Hashtable open_skill_id = null;
			public Hashtable openSkillId
			{
				get{ 
					if(open_skill_id != null)
						return open_skill_id;
					else
						return null;
				}
			}

			public void Refresh()
			{
				// Every buff bound to this id is cleared first, so skills that are no longer open
				// leave no buff behind.
				GlobalProperty.CleanBindIdBuff(id);
				open_skill_id = new Hashtable();
				var buff = new Dictionary<string,float>();
				foreach(var s in partnerConfig[id].skills)
				{
					if(resetlevel >= s.openLevel)
					{
						foreach(var p in s.prop)
						{
							if(buff.ContainsKey(p.key))
							{
								// Several open props on one key multiply their factors instead of
								// adding them.
								buff[p.key] *= 1 + p.value / 100;
							}
							else
							{
								buff[p.key] = 1 + p.value / 100;
							}
						}
						// Hashtable.Add throws if two open skills share an id.
						open_skill_id.Add(s.id, s.openLevel);
					}
				}
			

				foreach( var k in buff.Keys)
				{
					GlobalProperty.UpdateBuff(id,k,buff[k]);
				}
			}

			public double ReviveTime()
			{
				var p = partnerConfig[id];
				if(p != null)
				{
					return p.reviveTime * (1 + GlobalProperty.GetBuff("17301") / 100);
				}
				return 0;
			}

			public double RevivePrice()
			{
				var p = partnerConfig[id];
				if(p != null)
				{
					return p.revivePrice;
				}
				return 0;
			}

			public void Revive()
			{
				DeathTime = 0;
			}

			public double multiUpMoney(int i)
			{
				// The same geometric sum as HeroModel.multiUpMoney, taken over upmoney from the
				// current resetlevel with ratio e^0.0723205 and multiplied by startPrice.
				double levelFactor = Math.Exp(0.0723205 * resetlevel);
				double nextLevelFactor = Math.Exp(0.0723205 * (resetlevel +1));
				double Q = nextLevelFactor / levelFactor;

				double P = 0;

				if(Q != 1) 
					P = (levelFactor - levelFactor * Math.Pow(Q,i))/(1 - Q);
				else
					P = levelFactor * i;
				return startPrice * P;
			}

			public void UpLevel()
			{
				UpLevel(1);
			}

			public void UpLevel(int uplevel)
			{
				// level wraps past 1000: 999 + 3 gives 2, while exactly 1000 stays 1000.
				// resetlevel keeps the full count and drives damage and cost.
				if(level + uplevel > 1000)
				{
					level = (level + uplevel) % 1000;
				}
				else
				{
					level = level + uplevel;
				}
				resetlevel += uplevel;
				Refresh();
			}

			public void SyncServerData(IPartners ps)
			{
				// id is not copied; PartnersModel matches entries by id.
				resetlevel = ps.resetlevel;
				level = ps.level;
				DeathTime = ps.DeathTime;
				Refresh();
			}
			#endregion

		}
	}
}
