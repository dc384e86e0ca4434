/*
 * Handles PartnerSignal for one partner id. Buying, levelling and reviving charge the hero before
 * the partner changes. An attack hits the monster through HitCommand and may then kill the
 * partner. Every handled case ends with a Refresh dispatch, even when the hero could not pay.
 */
using System;

namespace MainScene
{
	public class PartnerCommand : HitCommand
	{
		[Inject] public IHeroModel hero { get; set; }
		[Inject] public IPartnersModel partners { get; set; }
		[Inject] public PartnerSignal partnerSignal { get; set; }
		[Inject] public GameEvent.PartnersEvent action { get; set; }
		[Inject] public string id { get; set; }
		[Inject] public int value { get; set; }

		public override void Execute()
		{
			// Both lookups run for every action, but partner is only used by Uplevel, Revival and
			// Attack, not by Buy.
			PartnerConfig.PartnerConfig cfg = partners.GetPartnerConfigById(id);
			IPartners partner = partners.GetPlayerPartner(id);
			switch(action)
			{
			case GameEvent.PartnersEvent.Buy:
				if(!hero.openPartners.Contains(id) && hero.Buy(cfg.startPrice))
				{
					partners.Add(id, 1, 1);
					hero.openPartners.Add(id);
				}
				break;
			case GameEvent.PartnersEvent.Uplevel:
				double cost = value == 1 ? partner.upmoney : partner.multiUpMoney(value);
				if(hero.Buy(cost))
				{
					partner.UpLevel(value);
				}
				break;
			case GameEvent.PartnersEvent.Revival:
				// The same price PartnerUI shows: every 100 s since the death takes one ingot off, down to 0.
				double dead = (DateTime.Now - ConstantValues.origin).TotalSeconds - partner.DeathTime;
				// Example: with RevivePrice 5 and 250 s dead, 2.5 floors to 2, so the price is 3
				// ingots; after 600 s the result is -1, clamped to 0.
				int price = Math.Max(0, (int)(partner.RevivePrice() - Math.Floor(dead / 100)));
				if(hero.BuyProps(price))
				{
					partner.Revive();
					hero.FlashPartners(partner);
				}
				break;
			case GameEvent.PartnersEvent.Attack:
				double damage = (monster.isBOSS ? partner.damage_Boss : partner.damage)
					* GlobalProperty.GetBuff("17601") * GlobalProperty.GetBuff(id, "17303");
				Hit(Crit(damage, cfg.critChance, cfg.critMagn));
				// Buff 17302 scales the death chance as a percent: -100 (item 16104) keeps partners alive.
				if(UnityEngine.Random.Range(0f, 100f) < cfg.deathChance * (1 + GlobalProperty.GetBuff("17302") / 100))
				{
					partner.setDeath();
					hero.FlashPartners(partner);
				}
				break;
			default:
				return;
			}
			partnerSignal.Dispatch(GameEvent.PartnersEvent.Refresh, id, 0);
		}
	}
}
