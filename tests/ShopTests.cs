/*
 * Drives the main context through its signals as the views do. It checks that buying, levelling
 * and using skills, partners, quakes and ingot items charge the right currency and change the
 * models. Each test gets its own context from the field initialiser, because xUnit makes a new
 * class instance per test. The Send overloads and Buy dispatch the signals, and Hits records every
 * damage value dispatched after it is called. The last three tests check that short funds leave
 * everything unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainScene;
using UnityEngine;
using Xunit;
using Skill = MainScene.GameEvent.SkillEvent;
using Partner = MainScene.GameEvent.PartnersEvent;
using Quake = MainScene.GameEvent.QuakeEvent;

public class ShopTests
{
	readonly MainContext context = Fresh.Context();

	IHeroModel Hero
	{
		get { return context.Get<IHeroModel>(); }
	}

	IHeroSkillStatusModel Skills
	{
		get { return context.Get<IHeroSkillStatusModel>(); }
	}

	IPartnersModel Partners
	{
		get { return context.Get<IPartnersModel>(); }
	}

	IQuakeModel Quakes
	{
		get { return context.Get<IQuakeModel>(); }
	}

	void Send(Skill e, string id)
	{
		context.Get<HeroSkillSignal>().Dispatch(e, id);
	}

	void Send(Partner e, string id, int n = 1)
	{
		context.Get<PartnerSignal>().Dispatch(e, id, n);
	}

	void Send(Quake e, string id = "")
	{
		context.Get<QuakeSignal>().Dispatch(e, id);
	}

	void Buy(string item)
	{
		context.Get<PropsSignal>().Dispatch(item);
	}

	List<double> Hits()
	{
		List<double> hits = new List<double>();
		// The listener is never removed, so the list keeps growing with each damage value
		// dispatched later in the test.
		context.Get<DamageSignal>().AddListener(hits.Add);
		return hits;
	}

	[Fact]
	public void BoughtAndUsedSkillRaisesTapDamageAndCoolsDown()
	{
		HeroSkillsConfig.Skill cfg = Skills.getSkillConfig("14101");
		// Funds exactly the buy price and two level-up prices, so the three steps must leave zero
		// copper.
		Fresh.Copper(context, cfg.price[0] + cfg.price[1] + cfg.price[2]);
		List<string> refreshed = new List<string>();
		context.Get<HeroSkillSignal>().AddListener((e, id) => { if(e == Skill.Refresh) refreshed.Add(id); });
		Send(Skill.Buy, "14101");
		Send(Skill.Uplevel, "14101");
		Send(Skill.Uplevel, "14101");
		Assert.Equal(0, Hero.copper);
		Send(Skill.Use, "14101");
		Send(Skill.Use, "14101");
		// Four Refresh events are expected from the five sends.
		Assert.Equal(Enumerable.Repeat("14101", 4), refreshed);
		Assert.Equal(TimeSpan.FromSeconds(cfg.cd + cfg.time), Skills.LogTime["14101"] - Skills.UseTime["14101"]);
		Assert.False(Skills.SkillReady("14101"));
		// As HeroSkillView does each fixed step; 14103 in use at level 4 adds 25 to the 2 % crit chance.
		Skills.Refresh("14101", Hero.skillLevel["14101"]);
		Skills.UseSkill("14103");
		Skills.Refresh("14103", 4);
		List<double> hits = Hits();
		for(int i = 0; i < 120; i++)
		{
			context.Get<HeroActionSignal>().Dispatch(GameEvent.ATTACK_BOSS, 0);
		}
		// After the buy and two level-ups the skill is at level 3. Every hit must be this damage
		// or this damage times critdamage.
		double damage = Hero.damage * (1 + Skills.getValue("14101", 3));
		Assert.All(hits, h => Assert.Contains(h, new[]{damage, damage * Hero.critdamage}));
		// At 2 + 25 = 27 %, 120 hits average about 32 crits, so a floor of 13 leaves room for
		// chance.
		Assert.InRange(hits.Count(h => h > damage), 13, 120);
	}

	[Fact]
	public void Skill14102StartsTheGhostHero()
	{
		new GameObject("Ghost").AddComponent<GhostHeroAttack>();
		// Copper covers four hero levels and the skill, with one to spare. The hero is levelled
		// before the skill is bought.
		Fresh.Copper(context, Hero.multiUpMoney(4) + Skills.getSkillConfig("14102").price[0] + 1);
		context.Get<HeroActionSignal>().Dispatch(GameEvent.UP_HERO_LEVEL, 4);
		Send(Skill.Buy, "14102");
		Send(Skill.Use, "14102");
		Assert.True(GhostHeroAttack.isRun);
	}

	[Fact]
	public void RebirthResetsTheRunForQuakebits()
	{
		Fresh.Copper(context, 100);
		Send(Skill.Buy, "14101");
		Send(Partner.Buy, "13101");
		// A partner at level 1000 and a monster at big checkpoint 30 set up state that the rebirth
		// must clear.
		Partners.SyncServerData(new ServerPartnersModel{id = "13103", level = 1000, resetlevel = 1000});
		context.Get<IMonsterModel>().SyncServerData(new ServerMonsterModel{BigCheckpoint = 30, SmallCheckpoint = 3, HP = 1});
		double copper = Hero.copper;
		List<Partner> partnerEvents = new List<Partner>();
		context.Get<PartnerSignal>().AddListener((e, id, n) => partnerEvents.Add(e));
		List<bool> switches = new List<bool>();
		context.Get<SwitchScenesSignal>().AddListener(switches.Add);
		Send(Skill.Use, "14107");
		// Quakebits come from hero level 1 and big checkpoint 30: 1 × 0.1 + 30 × 0.1 = 3.1, which
		// Convert.ToInt64 rounds to 3.
		Assert.Equal(Convert.ToInt64(1 * 0.1 + 30 * 0.1), Hero.quakebit);
		// Copper survives the rebirth, while levels, skills, partners, buffs, cooldowns and
		// checkpoints go back to their start values.
		Assert.Equal(copper, Hero.copper);
		Assert.Equal(1, Hero.level);
		Assert.Empty(Hero.skillLevel);
		Assert.Empty(Hero.openPartners);
		Assert.Empty(Partners.GetPlayerPartnerList());
		Assert.Equal(1, GlobalProperty.GetBuff("17202"));
		Assert.Equal(1, GlobalProperty.GetBuff("17601"));
		Assert.Empty(Skills.LogTime);
		Assert.Equal(1, context.Get<IMonsterModel>().BigCheckpoint);
		Assert.Equal(0, context.Get<IMonsterModel>().SmallCheckpoint);
		// Exactly one partner Reset event and one scene switch with false are expected.
		Assert.Equal(new[]{Partner.Reset}, partnerEvents);
		Assert.Equal(new[]{false}, switches);
	}

	[Fact]
	public void RecruitOnceAndLevelAPartner()
	{
		double start = Partners.GetPartnerConfigById("13101").startPrice;
		Fresh.Copper(context, 1e5);
		List<string> refreshed = new List<string>();
		// Four Refresh events are expected from the two buys and two level-ups.
		context.Get<PartnerSignal>().AddListener((e, id, n) => { if(e == Partner.Refresh) refreshed.Add(id); });
		Send(Partner.Buy, "13101");
		// Buying a partner that is already recruited charges nothing.
		Send(Partner.Buy, "13101");
		IPartners p = Partners.GetPlayerPartner("13101");
		Assert.Equal(1e5 - start, Hero.copper);
		Assert.Contains("13101", Hero.openPartners);
		foreach(int n in new[]{1, 10})
		{
			int level = p.level;
			// One level costs upmoney and ten levels cost multiUpMoney(10). Both are read before
			// the send, at the current level.
			double copper = Hero.copper - (n == 1 ? p.upmoney : p.multiUpMoney(n));
			Send(Partner.Uplevel, "13101", n);
			Assert.Equal(level + n, p.level);
			Assert.Equal(copper, Hero.copper);
		}
		Assert.Equal(Enumerable.Repeat("13101", 4), refreshed);
	}

	/// <summary>
	/// 13101 recruited, then dead and filed so.
	/// </summary>
	IPartners DeadPartner()
	{
		// Funds exactly the recruit price. FlashPartners then files the partner as dead.
		Fresh.Copper(context, Partners.GetPartnerConfigById("13101").startPrice);
		Send(Partner.Buy, "13101");
		IPartners p = Partners.GetPlayerPartner("13101");
		p.setDeath();
		Hero.FlashPartners(p);
		return p;
	}

	[Fact]
	public void ReviveTakesTheShownIngots()
	{
		IPartners p = DeadPartner();
		// Exactly the revive price, so the ingots must reach zero.
		Hero.AddIngot((long)p.RevivePrice());
		Send(Partner.Revival, "13101");
		Assert.False(p.isDeath);
		Assert.Equal(0, Hero.ingot);
		Assert.DoesNotContain("13101", Hero.deathPartners);
	}

	[Fact]
	public void PartnerHitsForItsDamageAndDamageBossOnABoss()
	{
		// Resetlevel 1000 opens every skill of the partner and its boss bonus.
		Partners.SyncServerData(new ServerPartnersModel{id = "13101", level = 1000, resetlevel = 1000});
		IPartners p = Partners.GetPlayerPartner("13101");
		float crit = Partners.GetPartnerConfigById("13101").critMagn;
		// The expected hit scales the damage by the 17601 buff and by the partner's own 17303
		// buff. Either hit may also be multiplied by critMagn.
		Func<double, double> buffed = d => d * GlobalProperty.GetBuff("17601") * GlobalProperty.GetBuff("13101", "17303");
		List<double> hits = Hits();
		Send(Partner.Attack, "13101", 0);
		// After the boss challenge the same attack uses damage_Boss.
		context.Get<ChallengeBossSignal>().Dispatch(GameEvent.CHALLENGE_BOSS);
		Send(Partner.Attack, "13101", 0);
		Assert.Contains(hits[0], new[]{buffed(p.damage), buffed(p.damage) * crit});
		Assert.Contains(hits[1], new[]{buffed(p.damage_Boss), buffed(p.damage_Boss) * crit});
	}

	[Fact]
	public void DrawAndLevelAQuakeAndEarnQuakebits()
	{
		Hero.UpQuakebit(100);
		List<string> refreshed = new List<string>();
		context.Get<QuakeSignal>().AddListener((e, id) => { if(e == Quake.Refresh) refreshed.Add(id); });
		// getNextPrice(0) is the price of the first draw; TooFewQuakebitsBuyNothing sums the price
		// over k up to QuakeNum.
		long draw = Quakes.getNextPrice(0);
		Send(Quake.Buy);
		string id = Assert.Single(Hero.quakes);
		Assert.Contains(id, Quakes.AllQuake);
		Assert.Equal(1, Hero.quakeLevel[id]);
		long up = (long)Quakes.findQuakeById(id).uplevelPrice[0];
		Send(Quake.Uplevel, id);
		Assert.Equal(2, Hero.quakeLevel[id]);
		// AddQuakeBit adds one quakebit and refreshes with the empty default id, which gives the
		// third entry of refreshed.
		Send(Quake.AddQuakeBit);
		Assert.Equal(100 - draw - up + 1, Hero.quakebit);
		Assert.Equal(new[]{id, id, ""}, refreshed);
	}

	[Fact]
	public void Item16101PaysCopper()
	{
		Hero.AddIngot(PropsCommand.Price["16101"]);
		Buy("16101");
		Assert.Equal(0, Hero.ingot);
		Assert.Equal(1891.5 * Math.Exp(0.4688 * context.Get<IMonsterModel>().BigCheckpoint), Hero.copper);
	}

	[Fact]
	public void Item16103SendsTheGhostHero()
	{
		GhostHeroAttack ghost = new GameObject("Ghost").AddComponent<GhostHeroAttack>();
		// Short timings let the ghost attack finish within the 0.5 s run below.
		ghost.Interval = 0.05f;
		ghost.Duration = 0.2f;
		List<double> hits = Hits();
		Hero.AddIngot(PropsCommand.Price["16103"]);
		Buy("16103");
		Assert.Equal(0, Hero.ingot);
		Assert.True(GhostHeroAttack.isRun);
		// A second buy while the ghost is running charges nothing, so the ingots stay.
		Hero.AddIngot(PropsCommand.Price["16103"]);
		Buy("16103");
		Assert.Equal(PropsCommand.Price["16103"], Hero.ingot);
		EngineHost.Run(0.5f);
		Assert.NotEmpty(hits);
		Assert.False(GhostHeroAttack.isRun);
	}

	[Fact]
	public void Item16104KeepsPartnersAliveForItsTime()
	{
		Hero.AddIngot(PropsCommand.Price["16104"]);
		DateTime before = DateTime.Now;
		Buy("16104");
		Assert.Equal(0, Hero.ingot);
		// The end time must equal ProtectTime added to a moment between just before and just after
		// the buy.
		Assert.InRange(context.Get<IPropsMode>().logEndTime["16104"], before + PropsCommand.ProtectTime, DateTime.Now + PropsCommand.ProtectTime);
		Assert.Equal(-100, GlobalProperty.GetBuff("17302"));
		Partners.Add("13101", 1, 1);
		// Even after 300 attacks the partner must still be alive.
		for(int i = 0; i < 300; i++)
		{
			Send(Partner.Attack, "13101", 0);
		}
		Assert.False(Partners.GetPlayerPartner("13101").isDeath);
	}

	[Fact]
	public void TooLittleCopperBuysNothing()
	{
		Fresh.Copper(context, Skills.getSkillConfig("14102").price[0]);
		Send(Skill.Buy, "14102");
		Send(Partner.Buy, "13102");
		Send(Skill.Buy, "14101");
		Send(Skill.Buy, "14101");
		Send(Skill.Uplevel, "14101");
		Send(Partner.Buy, "13101");
		Send(Partner.Buy, "13101");
		Send(Partner.Uplevel, "13101");
		// Only one 14101 buy and one 13101 recruit are charged. The 14102 buy, the 13102 recruit,
		// the repeats and the level-ups take nothing.
		Assert.Equal(Skills.getSkillConfig("14102").price[0] - Skills.getSkillConfig("14101").price[0]
			- Partners.GetPartnerConfigById("13101").startPrice, Hero.copper);
		Assert.Equal(new KeyValuePair<string, int>("14101", 1), Assert.Single(Hero.skillLevel));
		Assert.Equal(new[]{"13101"}, Hero.openPartners);
		Assert.Equal(1, Partners.GetPlayerPartner("13101").level);
	}

	[Fact]
	public void TooFewIngotsBuyNothing()
	{
		IPartners p = DeadPartner();
		Hero.AddIngot((long)p.RevivePrice() - 1);
		Send(Partner.Revival, "13101");
		// Every item is tried with ingots one short of the revive price; none may be charged or
		// applied.
		foreach(string item in PropsCommand.Price.Keys)
		{
			Buy(item);
		}
		Assert.Equal((long)p.RevivePrice() - 1, Hero.ingot);
		Assert.True(p.isDeath);
		Assert.Equal(0, Hero.copper);
		Assert.Empty(context.Get<IPropsMode>().logEndTime);
	}

	[Fact]
	public void TooFewQuakebitsBuyNothing()
	{
		// With no quakebits the draw buys nothing.
		Send(Quake.Buy);
		Assert.Empty(Hero.quakes);
		long draws = 0;
		for(int k = 0; k < Quakes.QuakeNum; k++)
		{
			draws += Quakes.getNextPrice(k);
		}
		Hero.UpQuakebit(draws);
		// Funds exactly QuakeNum draws. The extra draw, with no quakebits left, buys nothing.
		for(int k = 0; k <= Quakes.QuakeNum; k++)
		{
			Send(Quake.Buy);
		}
		Assert.Equal(Quakes.QuakeNum, Hero.quakes.Count);
		Assert.Equal(0, Hero.quakebit);
		string[] owned = Hero.quakes.ToArray();
		var prices = Quakes.findQuakeById(owned[0]).uplevelPrice;
		Hero.UpQuakebit(prices.Sum(x => (long)x));
		// Funds every upgrade price of one quake. The extra attempt beyond prices.Count and the
		// upgrade of owned[1] buy nothing, so the first quake ends at level Count + 1.
		for(int k = 0; k <= prices.Count; k++)
		{
			Send(Quake.Uplevel, owned[0]);
		}
		Send(Quake.Uplevel, owned[1]);
		Assert.Equal(prices.Count + 1, Hero.quakeLevel[owned[0]]);
		Assert.Equal(1, Hero.quakeLevel[owned[1]]);
		Assert.Equal(0, Hero.quakebit);
	}
}
