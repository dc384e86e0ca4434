/*
 * Tracks hero skill timing from the "HeroSkillsConfig" protobuf config: when each skill was last
 * used and when it can be used again. UseSkill stamps both times, with the active duration and the
 * cooldown stretched by buffs "17701" and "17702". RemainingEffectiveTime and getValue read those
 * times, and Refresh pushes the resulting value into a GlobalProperty buff bound to the skill id.
 * SyncServerData takes the use times from another model and rebuilds the ready times from them.
 */
using HeroSkillsConfig;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MainScene
{
	public class HeroSkillStatusModel : IHeroSkillStatusModel
	{
		/// <summary>
		/// Every timing method looks skills up here by id. An id absent from the config makes
		/// RemainingEffectiveTime, UseSkill and SyncServerData throw once they index it.
		/// </summary>
		private Dictionary<string, HeroSkillsConfig.Skill> skill_config = new Dictionary<string, HeroSkillsConfig.Skill>();

		/// <summary>
		/// Kept in config order. A duplicated id appears twice here but only once in skill_config,
		/// where the later entry wins.
		/// </summary>
		private List<string> allskillid = new List<string>();
		public HeroSkillStatusModel()
		{
			LogTime = new Dictionary<string, DateTime>();
			UseTime = new Dictionary<string, DateTime>();
			var config = ReadProtoBuffConfig.ReadDataConfig<HeroSkillsConfig.HeroSkills>("HeroSkillsConfig");
			foreach(var c in config.skills)
			{
				skill_config[c.id] = c;
				allskillid.Add(c.id);
			}
		}

		#region IHeroSkillStatusModel implementation

		/// <summary>
		/// The time each skill becomes usable again. SkillReady removes an entry once that time has
		/// passed.
		/// </summary>
		public  Dictionary<string, DateTime> LogTime
		{
			get;
			private set;
		}

		/// <summary>
		/// The time each skill was last used, which starts its active period.
		/// </summary>
		public Dictionary<string, DateTime> UseTime
		{
			get;
			private set;
		}

		public ReadOnlyCollection<string> AllSkillId
		{
			get
			{
				return allskillid.AsReadOnly();
			}
		}

		public HeroSkillsConfig.Skill getSkillConfig(string id)
		{
			if(skill_config.ContainsKey(id))
			{
				return skill_config[id];
			}
			return null;
		}

		/// <summary>
		/// Returns 0 unless the skill is currently active. Below the max level the value is
		/// startProperty + upleveladd * (level - 1), with levels 0 and 1 giving startProperty, as
		/// the skill panel shows; at or above price.Count it is startProperty + upleveladd *
		/// (price.Count - 1).
		/// </summary>
		public float getValue(string id,int level)
		{
			if(skill_config.ContainsKey(id) && RemainingEffectiveTime(id) > 0)
			{
				if(level < skill_config[id].price.Count)
				{
					if(level -1 <= 0)
					{
						return skill_config[id].startProperty;
					}
					else
						return skill_config[id].startProperty + skill_config[id].upleveladd * (level -1);
				}
				else
					return skill_config[id].startProperty + skill_config[id].upleveladd * (skill_config[id].price.Count - 1);
			}
			else
			{
				return 0;
			}
		}

		public void Refresh(string id,int level)
		{
			// Maps skill ids to buff keys; a negative level clears the buff. Because getValue
			// returns 0 outside the active period, refreshing an inactive skill writes 0, or 100
			// for "14105". "14102", "14107" and unknown ids do nothing.
			switch (id)
			{
			case "14101":
				if(level < 0)
				{
					GlobalProperty.CleanBindIdBuff(id,"17201");

				}
				else
				{
					GlobalProperty.UpdateBuff(id, "17201", getValue(id,level));
				}
				break;
			case "14102":

				break;
			case "14103":
				if(level < 0)
				{
					GlobalProperty.CleanBindIdBuff(id,"17203");

				}
				else
				{
					GlobalProperty.UpdateBuff(id, "17203", getValue(id,level));
				}
				break;
			case "14104":
				if(level < 0)
				{
					GlobalProperty.CleanBindIdBuff(id,"17705");

				}
				else
				{
					GlobalProperty.UpdateBuff(id, "17705", getValue(id,level));
				}
				break;

			case "14105":
				if(level < 0)
				{
					GlobalProperty.CleanBindIdBuff(id,"17201");

				}
				else
				{
					GlobalProperty.UpdateBuff(id, "17201", 100d + getValue(id,level));
				}
				break;
			case "14106":
				if(level < 0)
				{
					GlobalProperty.CleanBindIdBuff(id,"17706");

				}
				else
				{
					GlobalProperty.UpdateBuff(id, "17706", getValue(id,level));
				}
				break;
			case "14107":

				break;
			default:
				break;
			}
		}

		public bool SkillReady(string id)
		{
			// No entry means the skill was never used or was already released, so it is ready. A
			// passed entry is removed as a side effect of the check.
			if(LogTime.ContainsKey(id))
			{
				var timespan = DateTime.Now -  LogTime[id];
				if(timespan.TotalSeconds > 0)
				{
					LogTime.Remove(id);
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		public double RemainingEffectiveTime(string id)
		{
			if(UseTime.ContainsKey(id))
			{
				var tt = DateTime.Now;
				// A "17701" buff above -1 stretches the stored duration: a time of 10 with buff
				// 0.5 lasts floor(15) = 15 seconds.
				var addcd = 1.0f;
				if(GlobalProperty.GetBuff("17701") > -1)
				{
					addcd = 1 + 1 * (float)GlobalProperty.GetBuff("17701");
				}

				var time = UseTime[id] + new TimeSpan(0, 0, (int)Math.Floor(skill_config[id].time * addcd)) - tt;

				if(time.TotalSeconds > 0)
				{
					return time.TotalSeconds;
				}
			}
			return 0;
		}

		public void UseSkill(string id)
		{
			if(SkillReady(id))
			{
				var s = DateTime.Now;
				var addcd = 1.0f;
				if(GlobalProperty.GetBuff("17702") > -1)
				{
					addcd = 1 + 1 * (float)GlobalProperty.GetBuff("17702");
				}
				var addtime = 1.0f;
				if(GlobalProperty.GetBuff("17701") > -1)
				{
					addtime = 1 + 1 * (float)GlobalProperty.GetBuff("17701");
				}
				// The cooldown counts from the moment of use and includes the active time. With cd
				// 60, time 10, "17702" at -1 or below and "17701" at 0.5, the total is 60 + 15 =
				// 75 seconds.
				LogTime[id] = s + new TimeSpan(0, 0, (int)Math.Floor(skill_config[id].cd * addcd + skill_config[id].time * addtime));
				UseTime[id] = s;
			}
		}

		public void Reset()
		{
			LogTime.Clear();
			UseTime.Clear();
		}

		/// <summary>
		/// The cooldown is rebuilt from the time of use as UseSkill sets it: cd plus active time,
		/// each scaled by its buff.
		/// </summary>
		public void SyncServerData (IHeroSkillStatusModel hm)
		{
			LogTime = new Dictionary<string, DateTime>();
			var addcd = GlobalProperty.GetBuff("17702") > -1 ? 1 + 1 * (float)GlobalProperty.GetBuff("17702") : 1.0f;
			var addtime = GlobalProperty.GetBuff("17701") > -1 ? 1 + 1 * (float)GlobalProperty.GetBuff("17701") : 1.0f;
			foreach(var id in hm.UseTime.Keys)
			{
				LogTime[id] = hm.UseTime[id] + new TimeSpan(0, 0, (int)Math.Floor(skill_config[id].cd * addcd + skill_config[id].time * addtime));
			}
			// hm's dictionary is adopted by reference, not copied.
			UseTime = hm.UseTime;
		}
		#endregion

	}
}
