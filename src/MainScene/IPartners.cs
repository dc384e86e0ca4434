/*
 * Contract for one owned partner as PartnerCommand drives it: upmoney prices one level and
 * multiUpMoney several, damage_Boss replaces damage against bosses, and DeathTime with RevivePrice
 * sets the revival price.
 */
using System.Collections;

namespace MainScene
{
	/// <summary>
	/// One owned partner: levels, damage, prices and death state.
	/// </summary>
	public interface IPartners
	{
		string id { get; }
		int level { get; }
		int resetlevel { get; }
		double damage { get; }
		double next_damage { get; }
		double damage_Boss { get; }
		double upmoney { get; }
		int pos { get; }
		bool isDeath { get; }
		double DeathTime { get; }
		Hashtable openSkillId { get; }

		void setDeath();
		void Refresh();
		double ReviveTime();
		double RevivePrice();
		void Revive();
		double multiUpMoney(int i);
		void UpLevel();
		void UpLevel(int uplevel);
		void SyncServerData(IPartners ps);
	}
}
