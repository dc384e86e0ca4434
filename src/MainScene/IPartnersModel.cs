/*
 * Contract for the partner catalogue and owned partners: PartnerCommand reads configs by id and
 * adds each bought partner with Add(id, 1, 1), and Rebirth calls Reset.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MainScene
{
	/// <summary>
	/// Partner catalogue and the player's partners.
	/// </summary>
	public interface IPartnersModel
	{
		void Reset();
		void SyncServerData(IPartners ps);
		void Add(string id, int resetlevel, int level);
		IPartners GetPlayerPartner(string id);
		ReadOnlyCollection<IPartners> GetPlayerPartnerList();
		List<PartnerConfig.PartnerConfig> GetPartnerPriceList();
		PartnerConfig.PartnerConfig GetPartnerConfigById(string id);
	}
}
