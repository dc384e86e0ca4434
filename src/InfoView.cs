/*
 * Shows one info readout chosen by status, starting with average DPS. A coroutine started in init
 * redraws every half second. Depending on status it fills either the DPS text or the left text,
 * right text and icon, with English or Chinese labels by the current language. Values above one
 * million use a short exponent form and smaller ones whole numbers. SwitchShow chooses the
 * readout, and nothing is drawn before the first half second passes.
 */
using MainScene;
using System;
using System.Collections.Generic;
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class InfoView : View {

	public Text AveDPSText;
	public Text Left;
	public Text Right;
	public Image Icon;
	public Sprite Copper;
	public Sprite Quakebit;
	public Sprite Ingot;

    private IHeroModel _hero;

    private IPartnersModel _partners_model;

    /// <summary>
    /// Written by InfoMediator once per second and read on each redraw.
    /// </summary>
    public double AveDPS{get;set;}

	private ShowData status;
	/// <summary>
	/// Cast from the integer given to SwitchShow, so member order matters: 0 is HeroDPS and 4 is
	/// AveDPS.
	/// </summary>
	public enum ShowData
	{
		HeroDPS,
		SumPDPS,
		QuakeBuff,
		Props,
		AveDPS,
	}

	public void init(IHeroModel hero, IHeroSkillStatusModel skill, IPartnersModel pmodel)
	{
		AveDPS = 0;
        _hero = hero;
        _partners_model = pmodel;
		status = ShowData.AveDPS;

		StartCoroutine(InfoUpdate());
		// For Chinese, both texts start empty until the first redraw fills them.
		if(LanguageSwitching.language==LanguageSwitching.Language.cn_zh)
		{
			AveDPSText.text = string.Empty;
			AveDPSText.fontStyle = FontStyle.Normal;
		}

		if(LanguageSwitching.language==LanguageSwitching.Language.cn_zh)
		{
			Left.text = string.Empty;
			Left.fontStyle = FontStyle.Normal;			
		}
	}

	//轮询
	private IEnumerator InfoUpdate()
	{
		while(true)
		{
			yield return new WaitForSeconds (0.5f);
			if(_hero!=null&&status == ShowData.AveDPS)
			{
				string str = string.Empty;
				if(LanguageSwitching.language == LanguageSwitching.Language.en_us)
				{
					str = " DPS: ";
				}
				if(LanguageSwitching.language == LanguageSwitching.Language.cn_zh)
				{
					str = " 每秒伤害: ";
					AveDPSText.fontStyle = FontStyle.Normal;
				}
				// For example, 2500000 shows "2.5e+6" and 999999.7 shows "999999".
				if(AveDPS>1000000)
				{
					AveDPSText.text = str+AveDPS.ToString("#.##e+0");
				}
				else
				{
					AveDPSText.text = str+Math.Floor(AveDPS).ToString();
				}
			}



			if (_hero != null&&status == ShowData.HeroDPS)
			{
				if(_hero.copper>1000000)
				{
						Right.text = _hero.copper.ToString("#.##e+0");
				}
				else
				{
						Right.text = Math.Floor(_hero.copper).ToString();
				}
				// Hero damage is raised by one global buff, e.g. damage 200 with buff 0.5 shows
				// 300.
				double damage = _hero.damage*(1+GlobalProperty.GetBuff("17201"));
				string h_str = string.Empty;
				{
					if(LanguageSwitching.language == LanguageSwitching.Language.en_us)
					{
						h_str = "Hero ATK: ";
					}					
					if(LanguageSwitching.language == LanguageSwitching.Language.cn_zh)
				{
					h_str = "英雄伤害: ";
						Left.fontStyle = FontStyle.Normal;
				}
				}
				if(damage>1000000)
				{
							Left.text = h_str+Math.Floor(damage).ToString("#.##e+0");
				}
				else
				{
							Left.text = h_str+Math.Floor(damage).ToString();
				}

				Icon.sprite = Copper;
			}


			if(_partners_model != null&&status == ShowData.SumPDPS)
			{
                double sumdamage = 0;
                foreach (IPartners p in _partners_model.GetPlayerPartnerList())
                {
                    // Each partner's damage is scaled by a global buff factor and then by its own
                    // buff before summing, e.g. 100 × 1.2 × 1.5 = 180.
                    double damage = p.damage * (GlobalProperty.GetBuff("17601"));
                    damage*=GlobalProperty.GetBuff(p.id,"17303");
                        sumdamage += damage;
                    }
				string p_str = string.Empty;
				{
					if(LanguageSwitching.language == LanguageSwitching.Language.en_us)
					{
						p_str = "Partner ATK: ";
					}					
					if(LanguageSwitching.language == LanguageSwitching.Language.cn_zh)
					{
						p_str = "伙伴伤害: ";
					}
				}
					if(sumdamage>1000000)
					{
						    Left.text = p_str+Math.Floor(sumdamage).ToString("#.##e+0");
					}
					else
					{
						    // Below a million, the partner sum is rounded up rather than down.
						    Left.text = p_str+Math.Ceiling(sumdamage).ToString();
							Left.fontStyle = FontStyle.Normal;     
					}
				
                if (_hero.copper > 1000000)
                {
                        Right.text = _hero.copper.ToString("#.##e+0");
                }
                else
                {
                    Right.text = Math.Floor(_hero.copper).ToString();
                }
				Icon.sprite = Copper;
			}
            if (_partners_model != null && status == ShowData.QuakeBuff)
            {
                double add = 0;
                // Sums the buff of each owned quake and shows it as a percent, so a total of 0.5
                // shows "+50%".
                foreach(string i in _hero.quakes)
                {
                    add += GlobalProperty.GetBuff(i, "17201");
                }
                Left.text ="+"+ Math.Floor(add*100).ToString()+"%";
                Icon.sprite = Quakebit;
                Right.text = _hero.quakebit.ToString();
            }
			if(_partners_model != null && status == ShowData.Props)
			{
				Left.text=string.Empty;
				Icon.sprite = Ingot;
				Right.text = _hero.ingot.ToString();
			}
			
		}
	}

	/// <summary>
	/// Takes effect on the next redraw, within half a second. A number outside ShowData's range
	/// matches no redraw branch, so the texts keep their last values.
	/// </summary>
	public void SwitchShow(int nstatus)
	{
		ShowData status = ShowData.AveDPS;
		try
		{
			status = (ShowData) nstatus;
		}
		catch(Exception e)
		{
			Debug.Log(e);
			status = ShowData.AveDPS;
		}
		this.status = status;
	}

}
