/*
 * Contract for per-skill timing keyed by skill id: HeroSkillCommand calls UseSkill only after
 * SkillReady returns true, calls Reset on rebirth, and uses getSkillConfig for a skill's open
 * level and price list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MainScene
{
	/// <summary>
	/// Hero skill cooldowns and active windows, keyed by skill id.
	/// </summary>
	public interface IHeroSkillStatusModel
	{
		Dictionary<string, DateTime> LogTime { get; }
		Dictionary<string, DateTime> UseTime { get; }
		ReadOnlyCollection<string> AllSkillId { get; }

		HeroSkillsConfig.Skill getSkillConfig(string id);
		float getValue(string id, int level);
		void Refresh(string id, int level);
		bool SkillReady(string id);
		double RemainingEffectiveTime(string id);
		void UseSkill(string id);
		void Reset();
		void SyncServerData(IHeroSkillStatusModel hm);
	}
}
