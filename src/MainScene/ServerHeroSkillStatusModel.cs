/*
 * Implements IHeroSkillStatusModel as plain storage: AllSkillId, LogTime and UseTime are settable
 * properties, and every method does nothing or returns null, false or 0.
 */
using HeroSkillsConfig;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MainScene
{
	public class ServerHeroSkillStatusModel : IHeroSkillStatusModel
	{
		public ServerHeroSkillStatusModel()
		{
		}

		#region IHeroSkillStatusModel implementation
		public ReadOnlyCollection<string> AllSkillId
		{
			get;set;
		}

		public Dictionary<string, DateTime> LogTime
		{
			get;set;
		}

		public Dictionary<string, DateTime> UseTime
		{
			get;set;
		}

		public HeroSkillsConfig.Skill getSkillConfig(string id)
		{
			return null;
		}

		public float getValue(string id,int level)
		{
			return 0;
		}

		public void Refresh(string id,int level)
		{
			
		}

		/// <summary>
		/// Never ready, whatever the id.
		/// </summary>
		public bool SkillReady(string id)
		{
			return false;
		}

		public double RemainingEffectiveTime(string id)
		{
			return 0;
		}

		public void UseSkill(string id)
		{
			
		}

		public void Reset()
		{
			
		}

		public void SyncServerData (IHeroSkillStatusModel hm)
		{
			
		}
		#endregion

	}
}
