/*
 * Tests drive the battle rules through MainContext signals and then read the hero and monster
 * models. Each test gets a context from Fresh.Context, with buffs cleared first, so damage and
 * copper follow the base rules. A tap is an ATTACK_BOSS dispatch, and rewards and level-ups travel
 * the same signals the game uses. Two tests build the whole scene with Game.Play and step time
 * with EngineHost, so views and timers take part.
 */
using System;
using System.Collections.Generic;
using MainScene;
using UnityEngine;
using Xunit;

/// <summary>
/// A fresh context with no buff left by any skill, partner, quake, item or test.
/// </summary>
static class Fresh
{
	public static MainContext Context()
	{
		// The buffs are cleared before the context is built, so the new context starts with none
		// in force.
		Game.NoBuffs();
		return Game.Context();
	}

	public static void Copper(MainContext context, double amount)
	{
		// Copper goes through the REWARD_COPPERS signal, the same path a kill's reward takes, not
		// straight into the model.
		context.Get<RewardSignal>().Dispatch(GameEvent.REWARD_COPPERS, amount);
	}
}

public class BattleTests
{
	/// <summary>
	/// xUnit makes a new instance of the class for each test, so every test has its own context.
	/// </summary>
	readonly MainContext context = Fresh.Context();

	IHeroModel Hero
	{
		get { return context.Get<IHeroModel>(); }
	}

	IMonsterModel Monster
	{
		get { return context.Get<IMonsterModel>(); }
	}

	void Tap()
	{
		context.Get<HeroActionSignal>().Dispatch(GameEvent.ATTACK_BOSS, 0);
	}

	[Fact]
	public void TapLowersHpAndKillPaysCopperAndAdvances()
	{
		List<double> hits = new List<double>();
		// DamageSignal reports each hit's damage, so hits[0] is the first tap's.
		context.Get<DamageSignal>().AddListener(hits.Add);
		int updates = 0;
		context.Get<UPBossHPSignal>().AddListener(() => updates++);
		// 14106 in use at level 1: copper rewards are paid half again.
		context.Get<IHeroSkillStatusModel>().UseSkill("14106");
		context.Get<IHeroSkillStatusModel>().Refresh("14106", 1);
		double hp = Monster.HP;
		double reward = Monster.RewardCopper * 1.5;
		Tap();
		// Whether a hit is critical is not fixed in advance, so the first hit may be plain damage
		// or damage times critdamage.
		Assert.Contains(hits[0], new[]{Hero.damage, Hero.damage * Hero.critdamage});
		Assert.Equal(hp - hits[0], Monster.HP);
		// The cap of 20 hits ends the loop if the monster never dies, and the asserts below then
		// fail.
		while(Monster.SmallCheckpoint == 0 && hits.Count < 20)
		{
			Tap();
		}
		// The reward was read before the kill, with the 1.5 multiplier applied; for example, a
		// reward of 10 copper pays 15.
		Assert.Equal(reward, Hero.copper);
		Assert.Equal(1, Monster.SmallCheckpoint);
		Assert.Equal(Monster.MaxHP, Monster.HP);
		// UPBossHPSignal fires once per tap, kills included.
		Assert.Equal(hits.Count, updates);
	}

	[Fact]
	public void BossKillPaysItsCopperAndSwitchesToTheNextBigCheckpoint()
	{
		List<bool> switches = new List<bool>();
		context.Get<SwitchScenesSignal>().AddListener(switches.Add);
		context.Get<ChallengeBossSignal>().Dispatch(GameEvent.CHALLENGE_BOSS);
		double reward = Monster.RewardCopper;
		for(int i = 0; i < 50 && Monster.BigCheckpoint == 1; i++)
		{
			Tap();
		}
		Assert.Equal(2, Monster.BigCheckpoint);
		Assert.Equal(0, Monster.SmallCheckpoint);
		Assert.Equal(reward, Hero.copper);
		Assert.Equal(new[]{false}, switches);
	}

	[Fact]
	public void LevelUpsCostWhatTheHeroModelSaysAndShortCopperChangesNothing()
	{
		Fresh.Copper(context, 1e6);
		foreach(int n in new[]{1, 10, 100})
		{
			int level = Hero.level;
			// The expected copper is worked out before the dispatch, because the cost depends on
			// the current level.
			double copper = Hero.copper - (n == 1 ? Hero.upmoney : Hero.multiUpMoney(n));
			context.Get<HeroActionSignal>().Dispatch(GameEvent.UP_HERO_LEVEL, n);
			Assert.Equal(level + n, Hero.level);
			Assert.Equal(copper, Hero.copper);
		}
		double left = Hero.copper;
		Assert.True(Hero.multiUpMoney(100) > left);
		context.Get<HeroActionSignal>().Dispatch(GameEvent.UP_HERO_LEVEL, 100);
		// The hero starts at level 1 and gains 1 + 10 + 100 levels, giving 112. The fourth step,
		// costing more than the copper left, is refused as a whole.
		Assert.Equal(112, Hero.level);
		Assert.Equal(left, Hero.copper);
	}

	[Fact]
	public void ChallengeBossAndLeave()
	{
		int updates = 0;
		context.Get<UPBossHPSignal>().AddListener(() => updates++);
		ChallengeBossSignal boss = context.Get<ChallengeBossSignal>();
		boss.Dispatch(GameEvent.CHALLENGE_BOSS);
		Assert.True(Monster.isBOSS);
		Assert.Equal(Monster.MaxHP, Monster.HP);
		boss.Dispatch(GameEvent.CHALLENGE_BOSS_FAILURE);
		Assert.False(Monster.isBOSS);
		Assert.True(Monster.challengeBossFailure);
		Assert.Equal(0, Monster.SmallCheckpoint);
		// One HP update comes from each of the two dispatches.
		Assert.Equal(2, updates);
	}

	[Fact]
	public void BossTimeOutEndsTheChallenge()
	{
		IMonsterModel monster = Game.Play().Get<IMonsterModel>();
		// Buff 17704 shortens MonsterMediator's 30 s limit to 0.3 s.
		GlobalProperty.UpdateBuff("test", "17704", -99);
		GameObject.Find("Canvas/Monster").GetComponent<MonsterView>().challengeBoss();
		Assert.True(monster.isBOSS);
		for(int i = 0; i < 50 && monster.isBOSS; i++)
		{
			// Time moves in 0.1 s steps, at most 5 s, until the challenge ends.
			EngineHost.Run(0.1f);
		}
		// The buff is removed before the asserts, so a failing assert does not leave it bound for
		// later tests.
		GlobalProperty.CleanBindIdBuff("test");
		Assert.True(monster.challengeBossFailure);
		Assert.NotNull(GameObject.Find("Canvas/Monster/ChallengeBoss"));
		Assert.Null(GameObject.Find("Canvas/Monster/LeaveBoss"));
	}

	[Fact]
	public void RandomRewardTapPaysCopper()
	{
		MainContext context = Game.Play();
		Game.Click("Canvas/RandomReward");
		Assert.Equal(4.2035 * Math.Exp(0.4637), context.Get<IHeroModel>().copper);
	}

	[Fact]
	public void OfflineRewardPickUpPaysItsMultiple()
	{
		StartCommand.OfflineReward = 150;
		context.Get<OfflineRewardSignal>().Dispatch(GameEvent.OfflineRewardEvent.PickUp, 1);
		// With 150 banked, picking up with argument 1 pays 300, twice the banked amount.
		Assert.Equal(300, Hero.copper);
	}
}
