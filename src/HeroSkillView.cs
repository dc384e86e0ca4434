/*
 * Builds and updates the hero skill panels and binds the skill buttons. init pairs each configured
 * skill id with a child SkillButtonUI in order and creates one HeroSkillUI per id. It then starts
 * a coroutine that, every fixed step, pushes each skill's level into the status model, or -1 when
 * the skill is unlearned. Clicks from buttons and panels go out on upevent. Copper updates reach
 * every live panel through a static handler list shared by all instances; each created panel joins
 * it and OnDestroy removes it.
 */
using MainScene;
using System;
using System.Collections.Generic;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class HeroSkillView : View 
	{
	public GameObject HeroSkillUIPrefab;
	public GameObject SkillButton;

	/// <summary>
	/// One panel per skill id, filled by UpdateSkills.
	/// </summary>
	private Dictionary<string,HeroSkillUI> ui_list;
	private ScrollUIReset suir;
	/// <summary>
	/// True while UpdateSkills runs, so a call made during it returns without doing anything.
	/// </summary>
	private bool newUI;
	/// <summary>
	/// Skill id to button, only for ids that got a button by position.
	/// </summary>
	private Dictionary<string,SkillButtonUI> skill_button;

	
	private List<string> all_skill_id = new List<string>();
	private IHeroSkillStatusModel skill_model;

	public Signal<GameEvent.SkillEvent,string> upevent = new Signal<GameEvent.SkillEvent,string>();

	//更新主英雄余额所有实例都会被改变
	//终极的实例化版主动方法
	private static event Action<double> UpHeroCopperEvent
	{
		add { upHeroCopperHandlers += value; }
		remove { upHeroCopperHandlers -= value; }
	}
	/// <summary>
	/// Static, so one handler list serves every view instance at once.
	/// </summary>
	private static Action<double> upHeroCopperHandlers;

	/// <summary>
	/// The caller's own dictionary instance, so writes and Clear here change the hero's skill
	/// levels too.
	/// </summary>
	private Dictionary<string,int> skill_level_dic;

	public void init(IHeroModel hero, IHeroSkillStatusModel skill_model, Dictionary<string,int> skillLevel)
	{
		ui_list = new Dictionary<string,HeroSkillUI>();
        SkillButtonUI[] skillbuttons;
		suir = GetComponent<ScrollUIReset>();
        skill_button = new Dictionary<string,SkillButtonUI>();
		this.skill_model = skill_model;


		skillbuttons = SkillButton.GetComponentsInChildren<SkillButtonUI>();
			int i = 0;
			// Buttons are matched by position, so the i-th id gets the i-th child button. With 5
			// ids and 3 buttons, ids 4 and 5 get no button.
			foreach(string id in skill_model.AllSkillId)
			{
			all_skill_id.Add(id);
			if(i<skillbuttons.Length)
			{
				SkillButtonUI sb = skillbuttons[i];
				skill_button[id] = sb;
				// The button passes its own id, which is forwarded as a Use event.
				sb.onclick = (string s)=>
				{
					upevent.Dispatch(GameEvent.SkillEvent.Use,s);
				};
			}		
			i++;
		}
			skill_level_dic = skillLevel;
		this.UpdateSkills(hero,this.skill_model,skillLevel);
		// Started after skill_level_dic is set, since the loop reads it every step.
		StartCoroutine(this.UpdateAllSkillStatus());
	}

	private IEnumerator UpdateAllSkillStatus()
	{
		while(true)
		{
			for(int i = 0;i<all_skill_id.Count;i++)
			{
				if(skill_level_dic.ContainsKey(all_skill_id[i]))
				{
					skill_model.Refresh(all_skill_id[i],skill_level_dic[all_skill_id[i]]);
				}
				else
				{
					// Ids with no learned level are refreshed with -1.
					skill_model.Refresh(all_skill_id[i],-1);	
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}

	public void UpdateSkills(IHeroModel hero, IHeroSkillStatusModel skill_model, Dictionary<string,int> skillLevel)
	{
		// While the guard is set, a nested call skips the whole rebuild.
		if(!newUI)
    	{
			newUI = true;
		foreach(string id in skill_model.AllSkillId)
		{
			if(ui_list.ContainsKey(id))
			{
                if (skillLevel.ContainsKey(id))
                {
                    ui_list[id].SetSkillID(id, skillLevel[id], hero, skill_model);
                }
                else
                {
                    ui_list[id].SetSkillID(id, 0,hero,skill_model);
                }
			}
			else
			{
				HeroSkillUI ui = MakeUIPlane();
                // New panels always start at level 0; learned levels reach them later through
                // UpdateSkill.
                ui.SetSkillID(id, 0,hero,skill_model);
                ui.onclick = (GameEvent.SkillEvent e,string i) => 
				{
					upevent.Dispatch(e,i);
				};
				ui_list[id] = ui;
			}
		}
			skill_level_dic = skillLevel;
		newUI = false;
		}
	}

	public void UpdateSkill(int skill_level,string id, IHeroModel hero, IHeroSkillStatusModel skill_model)
	{
		// Ids without a panel are ignored.
		if(ui_list.ContainsKey(id))
		{
			ui_list[id].SetSkillID(id, skill_level,hero,skill_model);
			// Button info and the stored level change only for learned skills (level above 0);
			// a skill beyond the number of buttons has no button to update.
			if(skill_level>0)
				{
				if(skill_button.ContainsKey(id))
				{
					skill_button[id].UpdateSkillInfo(skill_model,id);
				}
				// This write lands in the caller's dictionary shared through skill_level_dic.
				skill_level_dic[id] = skill_level;
			}
		}
	}

	public static void UpHeroCopper(double copper)
	{
		// upHeroCopperHandlers is null until the first panel is created.
		if(upHeroCopperHandlers != null)
		{
			upHeroCopperHandlers(copper);
		}
	}

	//重置 技能界面和学习情况 
	public void Reset()
	{
		List<string> list =new List<string> ();
		foreach(string id in ui_list.Keys)
		{
			list.Add(id);
		}
		// Only buttons whose ids have panels are reset, and each gets a null model and id.
		foreach(string id in list)
		{
			if(skill_button.ContainsKey(id))
			{
				skill_button[id].UpdateSkillInfo(null,null);
			}
		}
		// After clearing, the refresh coroutine passes -1 for every skill until levels are written
		// again.
		skill_level_dic.Clear();
	}
	
	private HeroSkillUI MakeUIPlane()
	{
		GameObject ui = GameObject.Instantiate<GameObject>(HeroSkillUIPrefab);
		ui.transform.SetParent(this.transform);
		RectTransform rect = ui.GetComponent<RectTransform>();
		// Keeps x and y but forces z to 1; scale is reset to one after reparenting.
		rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x,rect.anchoredPosition3D.y,1);
		rect.localScale = Vector3.one;
		HeroSkillUI skillUI = ui.GetComponent<HeroSkillUI>();
		// The panel joins the static copper broadcast here, and OnDestroy removes it again.
		upHeroCopperHandlers += skillUI.UpHeroCopper;
		suir.ResetDef();
		return skillUI;
	}

	/// <summary>
	/// The panels go with the view, so they leave the static copper broadcast here.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		foreach(HeroSkillUI ui in ui_list.Values)
		{
			upHeroCopperHandlers -= ui.UpHeroCopper;
		}
	}
}
