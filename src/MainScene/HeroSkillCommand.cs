/*
 * Handles HeroSkillSignal for one skill id. Buying and upgrading charge the hero through Buy and
 * then raise the skill level. Using a ready skill starts its timer and runs its special effect.
 * Skill 14107 resets the run in Rebirth, which clears stage progress, the partners with their
 * bound buffs, and the skill timers, then dispatches the refresh, boss HP and scene signals.
 */
using strange.extensions.command.impl;

namespace MainScene
{
	public class HeroSkillCommand : Command
	{
		[Inject] public IHeroModel hero { get; set; }
		[Inject] public IHeroSkillStatusModel skills { get; set; }
		[Inject] public IMonsterModel monster { get; set; }
		[Inject] public IPartnersModel partners { get; set; }
		[Inject] public HeroSkillSignal heroSkillSignal { get; set; }
		[Inject] public PartnerSignal partnerSignal { get; set; }
		[Inject] public UPBossHPSignal upbossHPSignal { get; set; }
		[Inject] public SwitchScenesSignal switchScenesSignal { get; set; }
		[Inject] public GameEvent.SkillEvent action { get; set; }
		[Inject] public string id { get; set; }

		public override void Execute()
		{
			HeroSkillsConfig.Skill cfg = skills.getSkillConfig(id);
			switch(action)
			{
			case GameEvent.SkillEvent.Buy:
				// The checks short-circuit, so Buy only charges when the skill is not yet owned
				// and the hero has reached its open level; price[0] is the first purchase.
				if(!hero.skillLevel.ContainsKey(id) && hero.level >= cfg.openlevel && hero.Buy(cfg.price[0]))
				{
					hero.UpSkillLevel(id);
				}
				heroSkillSignal.Dispatch(GameEvent.SkillEvent.Refresh, id);
				break;
			case GameEvent.SkillEvent.Uplevel:
				// price is indexed by the current level, so level 1 pays price[1]; once the level
				// equals price.Count there is no next price and nothing is charged.
				if(hero.skillLevel.ContainsKey(id) && hero.skillLevel[id] < cfg.price.Count
					&& hero.Buy(cfg.price[hero.skillLevel[id]]))
				{
					hero.UpSkillLevel(id);
				}
				heroSkillSignal.Dispatch(GameEvent.SkillEvent.Refresh, id);
				break;
			case GameEvent.SkillEvent.Use:
				if(skills.SkillReady(id))
				{
					skills.UseSkill(id);
					if(id == "14102")
					{
						GhostHeroAttack.Run();
					}
					if(id == "14107")
					{
						Rebirth();
					}
					else
					{
						heroSkillSignal.Dispatch(GameEvent.SkillEvent.Refresh, id);
					}
				}
				break;
			}
		}

		/// <summary>
		/// Restarts the run: the hero keeps copper, ingots and quakes and gains quakebits; the
		/// partners go with the buffs they bound.
		/// </summary>
		void Rebirth()
		{
			hero.ResetLevel(monster.BigCheckpoint);
			monster.ResetLevel();
			foreach(IPartners p in partners.GetPlayerPartnerList())
			{
				GlobalProperty.CleanBindIdBuff(p.id);
			}
			partners.Reset();
			skills.Reset();
			partnerSignal.Dispatch(GameEvent.PartnersEvent.Reset, string.Empty, 0);
			heroSkillSignal.Dispatch(GameEvent.SkillEvent.Refresh, "14107");
			upbossHPSignal.Dispatch();
			switchScenesSignal.Dispatch(false);
		}
	}
}
