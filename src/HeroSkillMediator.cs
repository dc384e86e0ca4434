/*
 * Connects the hero skill panel to the hero and skill models. On register it initialises the view,
 * refreshes every learned skill, then listens for skill signals, copper rewards and view events,
 * and polls the hero level every 100 ms through Heartbeat. OnRemove undoes each of these
 * subscriptions. View clicks are re-dispatched on HeroSkillSignal, so they reach UpdateSkillInfo
 * and any other listener of that signal.
 */
using MainScene;
using System.Collections.Generic;
using System.Collections;	
using strange.extensions.mediation.impl;

public class HeroSkillMediator:Mediator
{
	[Inject]
	public HeroSkillView view{get;set;}
	[Inject]
	public IHeroModel hero_model{get;set;}
	[Inject]
	public IHeroSkillStatusModel hero_skill_model{get;set;}
	[Inject]
	public HeroSkillSignal hero_skill_signal{get;set;}
	[Inject]
	public RewardSignal rewardSignal{get;set;}
	/// <summary>
	/// Hero level the view was last rebuilt for; reset to 0 on register.
	/// </summary>
	private int loglevel;
	public override void OnRegister ()
	{
		loglevel = 0;

		view.init(this.hero_model,this.hero_skill_model,hero_model.skillLevel);
		//刷新已学习的
		List<string> level_list = new List<string>();
		foreach(string s in hero_model.skillLevel.Keys)
		{
			level_list.Add(s);
		}
		foreach(string s in level_list)
		{
			UpdateSkillInfo(GameEvent.SkillEvent.Refresh,s);
		}
		rewardSignal.AddListener(DelayUpdateCopper);
		this.hero_skill_signal.AddListener(UpdateSkillInfo);
		view.upevent.AddListener(Bubble);
		Heartbeat.AddLoop(100,UpdateHeroInfo);
	}
		
	public override void OnRemove ()
	{
		rewardSignal.RemoveListener(DelayUpdateCopper);
		this.hero_skill_signal.RemoveListener(UpdateSkillInfo);
		view.upevent.RemoveListener(Bubble);
		Heartbeat.DelLoop(100,UpdateHeroInfo);
	}

	private void UpdateHeroInfo()
	{
		// Rebuilds only when the level changed since the last poll, e.g. from 3 to 4.
		if(loglevel!=hero_model.level)
		{
			view.UpdateSkills(this.hero_model,this.hero_skill_model,hero_model.skillLevel);
			HeroSkillView.UpHeroCopper(hero_model.copper);
			loglevel = hero_model.level;
		}
	}

	//更新技能数据
	private void UpdateSkillInfo(GameEvent.SkillEvent e,string id)
	{
		if(e==GameEvent.SkillEvent.Refresh)
            {
			if(hero_model.skillLevel.ContainsKey(id))
			{
				view.UpdateSkill(hero_model.skillLevel[id],id,hero_model,hero_skill_model);
			}
			// A refresh for this one id also resets all buttons and clears the learned levels.
			if(id== "14107")
			{
				view.Reset();
			}
			HeroSkillView.UpHeroCopper(hero_model.copper);
		}
	}

	//再增加点余额更新时间
	private void DelayUpdateCopper(string event_type,double reward)
	{
		if(event_type == GameEvent.REWARD_COPPERS)
		{
			StartCoroutine(this.DelayCopperData());
		}
	}

	private IEnumerator DelayCopperData ()
	{
		// The copper broadcast runs one frame after the reward signal arrives.
		yield return null;
		HeroSkillView.UpHeroCopper(hero_model.copper);
	}

	private void Bubble(GameEvent.SkillEvent e,string i)
	{
		// View events go out unchanged on the shared signal.
		hero_skill_signal.Dispatch(e,i);
	}

}
