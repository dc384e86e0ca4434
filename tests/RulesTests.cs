/*
 * Checks the game's rules on models used directly, without views: how GlobalProperty combines and
 * clears buffs, the ExecuteQueues scheduler, hero and partner level prices, monster checkpoints
 * and skill timing. Most tests call Game.NoBuffs at start and end, because buffs are static and
 * would otherwise carry into the next test. Timing checks use real sleeps and EngineHost frames,
 * so their ranges leave slack for elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MainScene;
using UnityEngine;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// Loads a scene that holds only an ExecuteQueues object, then lets one frame pass before the
	/// test pushes anything.
	/// </summary>
	static void Queues()
	{
		Game.Scene(() => new GameObject("ExecuteQueues").AddComponent<ExecuteQueues>());
		EngineHost.Frame();
	}

	[Fact]
	public void GlobalPropertyDefaultsCombinesAndCleans()
	{
		Game.NoBuffs();
		// With no buffs set, 17303 and 17601 read 1 and 17302 reads 0, so the default depends on
		// the property.
		Assert.Equal(1, GlobalProperty.GetBuff("17303"));
		Assert.Equal(1, GlobalProperty.GetBuff("13101", "17601"));
		Assert.Equal(0, GlobalProperty.GetBuff("13101", "17302"));
		// Under 17202 the two bind ids combine by product: 0.9 × 0.5 = 0.45. Under 17201 they add,
		// and a second update for the same id replaces its value, so a's 4 plus b's 3 gives 7.
		GlobalProperty.UpdateBuff("a", "17202", 0.9);
		GlobalProperty.UpdateBuff("b", "17202", 0.5);
		GlobalProperty.UpdateBuff("a", "17201", 2);
		GlobalProperty.UpdateBuff("b", "17201", 3);
		GlobalProperty.UpdateBuff("a", "17201", 4);
		Assert.Equal(0.45, GlobalProperty.GetBuff("17202"), 9);
		Assert.Equal(7, GlobalProperty.GetBuff("17201"));
		Assert.Equal(0.9, GlobalProperty.GetBuff("a", "17202"));

		// Cleaning only a's 17201 leaves a's 17202 in the product. Cleaning all of b leaves a's
		// 0.9 alone.
		GlobalProperty.CleanBindIdBuff("a", "17201");
		Assert.Equal(3, GlobalProperty.GetBuff("17201"));
		Assert.Equal(0.45, GlobalProperty.GetBuff("17202"), 9);
		GlobalProperty.CleanBindIdBuff("b");
		Assert.Equal(0, GlobalProperty.GetBuff("17201"));
		Assert.Equal(0.9, GlobalProperty.GetBuff("17202"));
		Game.NoBuffs();
	}

	[Fact]
	public void ExecuteQueuesRunsDueActionsOnTheNextFrames()
	{
		Queues();
		var log = new List<string>();
		// The inner push is made while the queue is running, so it waits for the frame after.
		ExecuteQueues.Push(() => { log.Add("now"); ExecuteQueues.Push(() => log.Add("next")); });
		// With a 0.3 s delay it runs only once EngineHost.Run has advanced 0.4 s.
		ExecuteQueues.Push(() => log.Add("late"), 0.3f);
		Assert.Empty(log);
		EngineHost.Frame();
		Assert.Equal(new[] { "now" }, log);
		EngineHost.Frame();
		Assert.Equal(new[] { "now", "next" }, log);
		EngineHost.Run(0.4f);
		Assert.Equal(new[] { "now", "next", "late" }, log);
	}

	[Fact]
	public void ExecuteQueuesRunsEarliestFirstAndSurvivesAThrow()
	{
		Queues();
		var log = new List<string>();
		// After the 100 ms sleep all three actions are due, and one frame runs them in due-time
		// order: a at 0.01, the throwing one at 0.02, then b. The exception does not stop b.
		ExecuteQueues.Push(() => log.Add("b"), 0.05f);
		ExecuteQueues.Push(() => { throw new InvalidOperationException(); }, 0.02f);
		ExecuteQueues.Push(() => log.Add("a"), 0.01f);
		Thread.Sleep(100);
		EngineHost.Frame();
		Assert.Equal(new[] { "a", "b" }, log);
	}

	[Fact]
	public void HeroLevelCosts()
	{
		Game.NoBuffs();
		var hero = new HeroModel();
		// multiUpMoney(3) must equal the sum of the next three single-level prices, to nine
		// digits.
		double three = hero.multiUpMoney(3);
		double sum = 0;
		hero.UpCopper(1000);
		for (int i = 0; i < 3; i++)
		{
			sum += hero.upmoney;
			hero.Uplevel();
		}
		Assert.Equal(sum, three, 9);
		// Spends the leftover copper, so the half-price steps below start from zero.
		hero.Buy(hero.copper);

		// Copper is funded at half the listed price. The level goes 1 + 3 + 1 + 2 = 7, and zero
		// copper left shows each step cost exactly that half.
		GlobalProperty.UpdateBuff("13102", "17202", 0.5);
		hero.UpCopper(hero.upmoney * 0.5);
		hero.Uplevel();
		hero.UpCopper(hero.multiUpMoney(2) * 0.5);
		hero.Uplevel(2);
		Assert.Equal(7, hero.level);
		Assert.Equal(0, hero.copper);
		Game.NoBuffs();
	}

	[Fact]
	public void MonsterCheckpointsAndBoss()
	{
		Game.NoBuffs();
		var m = new MonsterModel();
		// Each assignment moves the small checkpoint up by one, whatever value is assigned, so 5
		// reads back as 1. Ten assignments reach the boss at 10.
		m.SmallCheckpoint = 5;
		Assert.Equal(1, m.SmallCheckpoint);
		for (int i = 0; i < 9; i++)
		{
			m.SmallCheckpoint = 0;
		}
		Assert.True(m.isBOSS);
		Assert.Equal(10, MonsterModel.sSmallCheckpoint);
		// At big checkpoint 1 the boss has twice the HP of the normal formula 18.496 × e^(0.4511 ×
		// big checkpoint).
		Assert.Equal(2 * 18.496 * Math.Exp(0.4511), m.HP, 6);
		// The step after the boss wraps the small checkpoint to 0 and opens big checkpoint 2.
		m.SmallCheckpoint = 0;
		Assert.Equal(0, m.SmallCheckpoint);
		Assert.Equal(2, m.BigCheckpoint);
		Assert.Equal(2, MonsterModel.sBigCheckpoint);
		Assert.Equal(18.496 * Math.Exp(0.4511 * 2), m.HP, 6);

		// With this buff the boss is expected after eight steps instead of ten.
		GlobalProperty.UpdateBuff("16104", "17101", -0.02);
		for (int i = 0; i < 8; i++)
		{
			m.SmallCheckpoint = 0;
		}
		Assert.True(m.isBOSS);
		Game.NoBuffs();

		m = new MonsterModel();
		// Eleven assignments make one big checkpoint, so 55000 of them starting from 1 would pass
		// 5000. The test expects the count to stop at 5000.
		for (int i = 0; i < 11 * 5000; i++)
		{
			m.SmallCheckpoint = 0;
		}
		Assert.Equal(5000, m.BigCheckpoint);
	}

	[Fact]
	public void MonsterBossFailureLoopsUntilChallenged()
	{
		Game.NoBuffs();
		var m = new MonsterModel();
		// After a failure the small checkpoint keeps cycling short of the boss. Twenty-five steps
		// end at 7, with big checkpoint still 1.
		m.ChallengeBossFailure();
		for (int i = 0; i < 25; i++)
		{
			m.SmallCheckpoint = 0;
			Assert.False(m.isBOSS);
		}
		Assert.Equal(1, m.BigCheckpoint);
		Assert.Equal(7, m.SmallCheckpoint);

		// ChallengeBoss brings the boss at full HP and clears the failure flag. The next step
		// moves to big checkpoint 2.
		m.ChallengeBoss();
		Assert.True(m.isBOSS);
		Assert.False(m.challengeBossFailure);
		Assert.Equal(m.MaxHP, m.HP);
		Assert.Equal(1, m.BigCheckpoint);
		m.SmallCheckpoint = 0;
		Assert.Equal(2, m.BigCheckpoint);
	}

	[Fact]
	public void PartnerLevelsWrapAndCost()
	{
		Game.NoBuffs();
		var pm = new PartnersModel();
		pm.Reset();
		// From level 999, one more level gives 1000. Two more wrap the level to 2, while
		// resetlevel keeps the running total of 1002.
		pm.Add("13101", 999, 999);
		pm.Add("13102", 1, 1);
		IPartners p = pm.GetPlayerPartner("13101");
		p.UpLevel(1);
		Assert.Equal(1000, p.level);
		p.UpLevel(2);
		Assert.Equal(2, p.level);
		Assert.Equal(1002, p.resetlevel);

		IPartners q = pm.GetPlayerPartner("13102");
		// As with the hero, the three-level price equals the sum of the single prices, here to six
		// digits; the level goes from 1 to 4.
		double three = q.multiUpMoney(3);
		double sum = 0;
		for (int i = 0; i < 3; i++)
		{
			sum += q.upmoney;
			q.UpLevel();
		}
		Assert.Equal(sum, three, 6);
		Assert.Equal(4, q.level);
		pm.Reset();
		Game.NoBuffs();
	}

	[Fact]
	public void PartnerDeathLastsTheReviveTime()
	{
		Game.NoBuffs();
		var pm = new PartnersModel();
		pm.Reset();
		pm.Add("13101", 1, 1);
		IPartners p = pm.GetPlayerPartner("13101");
		var hero = new HeroModel();
		hero.openPartners.Add("13101");
		Assert.False(p.isDeath);
		// setDeath and Revive switch isDeath directly.
		p.setDeath();
		Assert.True(p.isDeath);
		p.Revive();
		Assert.False(p.isDeath);

		p.setDeath();
		hero.FlashPartners(p);
		// This buff is expected to shorten the death, so that 20 ms later the partner reads alive
		// again without Revive.
		GlobalProperty.UpdateBuff("16104", "17301", -100);
		Thread.Sleep(20);
		Assert.False(p.isDeath);
		// Revived by time, it is filed alive only.
		hero.FlashPartners(p);
		Assert.Equal(new[] { "13101" }, hero.alivePartners);
		Assert.Empty(hero.deathPartners);
		pm.Reset();
		Game.NoBuffs();
	}

	[Fact]
	public void SkillCooldownAndEffectTime()
	{
		Game.NoBuffs();
		var sm = new HeroSkillStatusModel();
		// The first use records UseTime and starts the cooldown, with about 15 s of active time
		// left.
		sm.UseSkill("14101");
		DateTime used = sm.UseTime["14101"];
		Assert.False(sm.SkillReady("14101"));
		Assert.InRange(sm.RemainingEffectiveTime("14101"), 14, 15);
		// In use, level 2 gives startProperty + upleveladd, as the skill panel shows.
		Assert.Equal(1 + 0.5f, sm.getValue("14101", 2));
		// The 75 s from use to LogTime is the cooldown plus the active time. The asserts below
		// split this span as 30 + 22 and 60 + 22 once buffs change it.
		Assert.Equal(75, (sm.LogTime["14101"] - used).TotalSeconds);
		Thread.Sleep(10);
		// Using a skill while it is cooling down changes nothing, so UseTime keeps the first use.
		sm.UseSkill("14101");
		Assert.Equal(used, sm.UseTime["14101"]);
		Assert.Equal(0, sm.RemainingEffectiveTime("14103"));

		// These buffs stretch the active time to about 22 s, read live even for the use already
		// running. On the next use after Reset, the cooldown is halved to 30 s.
		GlobalProperty.UpdateBuff("15102", "17701", 0.5);
		GlobalProperty.UpdateBuff("15103", "17702", -0.5);
		Assert.InRange(sm.RemainingEffectiveTime("14101"), 21, 22);
		sm.Reset();
		Assert.True(sm.SkillReady("14101"));
		sm.UseSkill("14101");
		Assert.Equal(30 + 22, (sm.LogTime["14101"] - sm.UseTime["14101"]).TotalSeconds);

		// A 17702 buff of -2 is expected to leave the cooldown part at 60 s, not below zero.
		GlobalProperty.UpdateBuff("15103", "17702", -2);
		sm.Reset();
		sm.UseSkill("14101");
		Assert.Equal(60 + 22, (sm.LogTime["14101"] - sm.UseTime["14101"]).TotalSeconds);
		Game.NoBuffs();
	}
}
