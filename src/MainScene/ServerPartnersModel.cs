/*
 * Implements IPartners as plain storage: every property is settable, and every method does nothing
 * or returns 0.
 */
using System.Collections;

namespace MainScene
{
	public class ServerPartnersModel : IPartners
	{
		public ServerPartnersModel()
		{			
		}

		#region IPartners implementation
		public string id {
			get;set;
		}

		public int level
		{
			get;set;
		}

		public int resetlevel {
			get;set;
		}
		public double damage {
			get;set;
		}
		public double damage_Boss {
			get;set;
		}
		public double next_damage {
			get;set;
		}
		public double upmoney {
			get;set;
		}

		public int pos {
			get;set;
		}

		/// <summary>
		/// Stored directly, not derived from DeathTime and ReviveTime.
		/// </summary>
		public bool isDeath {
			get;set;
		}

		public double DeathTime {
			get;set;
		}

		public Hashtable openSkillId {
			get;set;
		}

		/// <summary>
		/// setDeath and Revive leave DeathTime unchanged.
		/// </summary>
		public void setDeath()
		{
		}

		public double multiUpMoney(int i)
		{
			return 0;
		}

		public double ReviveTime()
		{
			return 0;
		}

		public double RevivePrice()
		{
			return 0;
		}

		public void Revive()
		{
			
		}

		public void Refresh()
		{
			
		}

		public void UpLevel()
		{
			
		}

		public void UpLevel(int level)
		{
			
		}

		public void Reset()
		{
		}

		public void SyncServerData(IPartners ps)
		{
			
		}
		#endregion

	}
}
