/*
 * Drives one partner row in one of three modes, chosen on every tick: not recruited (_pr is null
 * and the row is drawn from the config set by ShowBuy), alive, or dead and awaiting revival. A
 * coroutine started in Start redraws the row every half second from _pr, _pc and the copper last
 * pushed through UpHeroCopper. An alive row redraws its texts only when its level differs from
 * loglevel. Each click sends callback(id, 1). A second click within one second on a recruited
 * partner opens the 10-level and 100-level panels, which close three seconds after the last click
 * or panel purchase. UpdatePartners or ShowBuy must supply _pc before the row ticks or is clicked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

namespace MainScene
{
	public class PartnerUI : MonoBehaviour
	{
		private IPartners _pr;
		private PartnerConfig.PartnerConfig _pc;
		/// <summary>
		/// Level last drawn for a living partner; setting it to 0 forces a full redraw on the next
		/// tick.
		/// </summary>
		int loglevel = 0;
		/// <summary>
		/// Copper last reported through UpHeroCopper; every affordability check in the row compares
		/// against this copy.
		/// </summary>
		double logcopper = 0;
		static Color hide_color = Color.clear;
		static Color show_color = Color.white;
		/// <summary>
		/// Reddish, semi-transparent tint for a dead partner's icon.
		/// </summary>
		static Color death_color = new Color(1, 0.6f, 0.6f, 0.6f);
		#region UI
		public Button BuyAndUplevel;
		public Text ButtonPriceText;
		public System.Action<string,int> callback { get; set; }

		public Text DPS;
		public Text NextDPS;
		public Text Name;
		public Text Level;
        public Text ResetLevel;
		public Image Icon;
		public GameObject miniSkillList;
		/// <summary>
		/// Skill icon slots, indexed like _pc.skills, so the list needs at least as many images as
		/// the config has skills.
		/// </summary>
		List<Image> skillList;
		/// <summary>
		/// Open-level label for each slot. The coroutine indexes this map by slot directly, so
		/// every slot image used for a skill needs a child Text.
		/// </summary>
		Dictionary<Image, Text > skillopenList;

		public MultUpdate mult_up_10;
		public MultUpdate mult_up_100;
		/// <summary>
		/// True during the second after a first click; a click while it is set opens the
		/// multi-upgrade panels.
		/// </summary>
		bool show_multiUp = false;
		/// <summary>
		/// The running three-second close timer, kept so that a new click can restart it.
		/// </summary>
		Coroutine hide_mult_up;

		public Image ButtomImage;
		public Sprite DefaultStatus;
		public Sprite RevivalStatus;
		
                // 金钱icon
        public Image MoneyIcon;
        public Sprite MoneyIcon_copper;
        public Sprite MoneyIcon_ingot;
		#endregion
		void Awake()
		{
			skillList = new List<Image>();
			skillopenList = new Dictionary<Image, Text>();
			// GetComponentsInChildren also returns an Image on miniSkillList itself, and that
			// image would take slot 0. Every slot starts invisible until the coroutine colors it.
			Image[] images = miniSkillList.GetComponentsInChildren<Image>();
			for (int i = 0; i < images.Length; i++)
			{
				images[i].color = hide_color;
				skillList.Add(images[i]);
				Text t = images[i].GetComponentInChildren<Text>();
				if (t != null)
				{
					skillopenList[images[i]] = t;
					t.text = string.Empty;
				}
			}
            ResetLevel.text = string.Empty;
			
		}

		// Use this for initialization
		void Start()
		{
			// Replaces any inspector value with the button's own child Text, which is where the
			// price is shown.
			ButtonPriceText = BuyAndUplevel.GetComponentInChildren<Text>();
			BuyAndUplevel.onClick.AddListener(Click);
			
			loglevel = 0;
			logcopper = 0;

            // Buys ten levels, then prices the next ten against the copper held before this
            // purchase, and keeps the panel open only if that price is still affordable. Each
            // purchase restarts the close timer.
            mult_up_10.up_call_back = () =>
            {
                if (callback != null)
                {
                    callback(_pc.id,10);
                }
				double hm = _pr.multiUpMoney(10);
				if(hm > logcopper) {
					mult_up_10.Hide();
				}else{
					UpdateMultPrice(mult_up_10,hm);					
                	mult_up_10.Show();
				}
				
                runHideUp();


            };
			// Works like the ten-level panel, with a step of 100.
			mult_up_100.up_call_back = () =>
            {
                if (callback != null)
                {
                    callback(_pc.id,100);
                }
				double hm = _pr.multiUpMoney(100);
				if(hm > logcopper) {
					mult_up_100.Hide();
				}else{
					UpdateMultPrice(mult_up_100,hm);					
                	mult_up_100.Show();
				}
					
                
                runHideUp();


            };
			StartCoroutine(UpdatePartnerUIInfo());
		}
        IEnumerator UpdatePartnerUIInfo()
        {
                while (true)
                {
                    // The wait comes first, so the row stays unfilled for the first half second.
                    yield return new WaitForSeconds(0.5f);
                // Resetting the sprite on every tick lets the dead branch below set RevivalStatus
                // again in the same pass, so the sprite follows the partner's state.
                if (ButtomImage.sprite != DefaultStatus)
                {
                    ButtomImage.sprite = DefaultStatus;
                }
                if (_pr == null)
                    {
                        if (_pc != null)                               
                        {
                            string damage_str;
                           
                            // Start values above 1000000 use scientific form, so 2500000 shows as
                            // 2.5e+6; smaller DPS values are rounded.
                            if (_pc.startDPS > 1000000)
                            {
                                damage_str = string.Empty+ _pc.startDPS.ToString("#.##e+0");
                                
                            }
                            else
                            {
                                damage_str = string.Empty+ System.Math.Round(_pc.startDPS);
                            }
                            if (_pc.startPrice > 1000000)
                            {
                                ButtonPriceText.text = _pc.startPrice.ToString("#.##e+0");
                                if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                                    NextDPS.text = "Recruit +"+damage_str+" ATK";
                                }
                                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                                    NextDPS.text = "招募 +"+damage_str+" 伤害";
                                }
                            }
                            else
                            {
                                ButtonPriceText.text = _pc.startPrice.ToString();
                                 if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                                    NextDPS.text = "Recruit +"+damage_str+" ATK";
                                }
                                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                                    NextDPS.text = "招募 +"+damage_str+" 伤害";
                                }
                            }

                            Level.text = string.Empty + 1;
                            ResetLevel.text = string.Empty;
                            DPS.text = damage_str;
                        }
                        // The button is enabled once the stored copper reaches the start price.
                        if (logcopper >= _pc.startPrice)
                        {
                            BuyAndUplevel.interactable = true;
                        }
                        else
                        {
                            BuyAndUplevel.interactable = false;
                        }
                    }
                    else if (!_pr.isDeath)
                    {
                        // Affordability is rechecked on every tick because copper can change
                        // without any level change.
                        if (logcopper >= _pr.upmoney)
                        {
                            BuyAndUplevel.interactable = true;
                        }
                        else
                        {
                            BuyAndUplevel.interactable = false;
                        }
                        // Texts are rebuilt only when the level has changed, which also happens
                        // after a revival because the dead branch zeroes loglevel.
                        if (loglevel != _pr.level)
                        {

							if(_pr.upmoney > 1000000) {
								ButtonPriceText.text = _pr.upmoney.ToString("#.##e+0");
							} else {
								ButtonPriceText.text = System.Math.Round(_pr.upmoney).ToString();	
							}
							
                            Icon.color = show_color;
                            MoneyIcon.sprite = MoneyIcon_copper;


							// Both shown values are scaled by the global 17601 buff and by this
							// partner's 17303 buff.
							double dm = _pr.damage * GlobalProperty.GetBuff("17601");
							dm = dm * GlobalProperty.GetBuff(_pr.id , "17303");							

							double ndm = _pr.next_damage * GlobalProperty.GetBuff("17601");
							ndm = ndm * GlobalProperty.GetBuff(_pr.id , "17303");
							
							if (dm > 1000000) {
								if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                                    DPS.text = dm.ToString("#.##e+0");
                                    NextDPS.text = "Next Level +"+(ndm - dm).ToString("#.##e+0")+"ATK";
                                }
                                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                                    DPS.text = dm.ToString("#.##e+0");
                                    NextDPS.text = "下一级 +"+(ndm - dm).ToString("#.##e+0")+"伤害";
                                }
							} else {
								if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                                    DPS.text = System.Math.Round(dm).ToString();
                                    // Below a million, the next-level gain is rounded up: a buffed
                                    // 1200 now and 1350.4 next gives +151.
                                    NextDPS.text = "Next Level +"+System.Math.Ceiling(ndm - dm)+"ATK";
                                }
                                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                                    DPS.text = System.Math.Round(dm).ToString();
                                    NextDPS.text = "下一级 +"+System.Math.Ceiling(ndm - dm)+"伤害";
                                }
							}
							
                            Level.text = _pr.level.ToString();
                            // resetlevel is shown divided by 1000 with integer division, so 2500
                            // shows as 2. Below 1000 the label keeps whatever text it held before.
                            if(_pr.resetlevel/1000 > 0)
                            ResetLevel.text = (_pr.resetlevel/1000).ToString();
                            loglevel = _pr.level;
                            bool hide_mode = false;
                            Texture2D temp = null;
                            // Open skills get colored icons and no label. Among locked skills,
                            // only the first gets a gray icon with its open level; later locked
                            // skills are made transparent. With skills open, open, locked, locked,
                            // slot 2 shows its level and slot 3 is hidden.
                            for (int i = 0; i < _pc.skills.Count; i++)
                            {                                
                                if (_pr.openSkillId.ContainsKey(_pc.skills[i].id))
                                {
                                    skillList[i].color = show_color;
                                    ReadCacheTexture2D.GetTexture2D("icon_"+_pc.skills[i].id+".png" , out temp);
                                    if (temp != null)
                                    {
                                        skillList[i].sprite = Sprite.Create(temp, new Rect(0f, 0f, temp.width, temp.height), new Vector2(0.5f, 0.5f), 100);
                                    }
                                    
                                    skillopenList[skillList[i]].text = string.Empty;
                                }
                                else
                                {
                                    skillList[i].color = show_color;
                                    ReadCacheTexture2D.GetTexture2D("icon_"+_pc.skills[i].id+".png" , out temp);
                                    if (temp != null)
                                    {
                                        skillList[i].sprite = Sprite.Create(TexColored.Texture2DToGray(temp), new Rect(0f, 0f, temp.width, temp.height), new Vector2(0.5f, 0.5f), 100);
                                    }
                                    if (hide_mode)
                                    {
                                        skillList[i].color = hide_color;
                                        skillopenList[skillList[i]].text = string.Empty;
                                    }
                                    else
                                    {
                                        hide_mode = true;
                                        skillopenList[skillList[i]].text = "Lv\n" + _pc.skills[i].openLevel;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                    	// Zeroing loglevel makes the alive branch redraw everything once the
                    	// partner revives.
                    	loglevel = 0;
                // Revival is paid in ingots, so the money icon switches here; the alive branch
                // switches it back.
                MoneyIcon.sprite = MoneyIcon_ingot;

                        Icon.color = death_color;
                        // The time since death is counted in whole 100-second steps and subtracted
                        // from the revive price. For example, 350 s off a price of 10 gives 7. The
                        // price goes no lower than 0 once the steps exceed it.
                        System.TimeSpan span = System.DateTime.Now - ConstantValues.origin;
                        double curtime = span.TotalSeconds - _pr.DeathTime;
                        //复活价格
                        curtime = System.Math.Floor(curtime / 100);
                        //目前需要
                        int price = System.Math.Max(0, (int)(_pr.RevivePrice() - curtime));
                        ButtonPriceText.text = price.ToString();
                        // A dead partner's button is gated on the hero's ingots against the revive
                        // price shown.
                        if (HeroModel.sIngot >= price)
                        {
                            BuyAndUplevel.interactable = true;
                        }
                        else
                        {
                            BuyAndUplevel.interactable = false;
                        }
                        // The remaining time is shown as mm:ss from a DateTime built at MinValue.
                        // Overdue time shows as 00:00, and minutes wrap past an hour.
                        double eta = _pr.ReviveTime() - ((System.DateTime.Now - ConstantValues.origin).TotalSeconds - _pr.DeathTime);
                        eta = System.Math.Max(0, eta);
                        System.DateTime dtime = System.DateTime.MinValue.Add(new System.TimeSpan(0, 0, 0, (int)eta));
                         if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                            DPS.text = "Revive time:"+dtime.ToString("mm\\:ss");
                            NextDPS.text = "Revive";
                        }
                        if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                            DPS.text = "复活时间:"+dtime.ToString("mm\\:ss");
                            NextDPS.text = "复活";
                        }
                        
                        // Shows the revival background; the reset at the top of the loop restores
                        // the default once the partner is alive again.
                        if (ButtomImage.sprite == DefaultStatus)
                        {
                            ButtomImage.sprite = RevivalStatus;
                        }
                    }
                }
        }


         //通知界面，更新伙伴
        public void UpdatePartners(IPartners pr,PartnerConfig.PartnerConfig pc)
		{
			// Both models are stored for the coroutine, which draws the texts once the level
			// differs from loglevel; only the name and the colored icon are set here.
			_pr = pr;
			_pc = pc;
			Name.text = pc.name;
            Texture2D t = null;
            ReadCacheTexture2D.GetTexture2D("icon_"+pc.id+".png" , out t);
            if (t != null)
            {
                Icon.sprite = Sprite.Create(t, new Rect(0f, 0f, t.width, t.height), new Vector2(0.5f, 0.5f), 100);
            }
		}
        /// <summary>
        /// Shows an unrecruited partner, with its icon and first skill in gray. _pr is left as it
        /// is, so the recruit view appears only while _pr is null. pc.skills must hold at least one
        /// skill.
        /// </summary>
        public void ShowBuy(PartnerConfig.PartnerConfig pc)
        {
            _pc = pc;
            Name.text = pc.name;
            Texture2D temp = null;
            ReadCacheTexture2D.GetTexture2D("icon_"+pc.id+".png" , out temp);
            if (temp != null)
            {
                Icon.sprite = Sprite.Create(TexColored.Texture2DToGray(temp), new Rect(0f, 0f, temp.width, temp.height), new Vector2(0.5f, 0.5f), 100);
            }
            Texture2D temp2 = null;
            skillList[0].color = show_color;
            ReadCacheTexture2D.GetTexture2D("icon_"+_pc.skills[0].id+".png" , out temp2);
            if (temp2 != null)
            {
                skillList[0].sprite = Sprite.Create(TexColored.Texture2DToGray(temp2), new Rect(0f, 0f, temp2.width, temp2.height), new Vector2(0.5f, 0.5f), 100);
            }
        }
        
		/// <summary>
		/// Only stores the value; the coroutine applies it on its next tick.
		/// </summary>
		public void UpHeroCopper(double copper)
		{
			logcopper = copper;
		}
		public void ShowPartnerInfo()
		{
			// Passes null for an unrecruited partner so that the info popup shows the start
			// values.
			if (_pr == null)
            {
                PartnerInfo.Show(null, _pc);
            }
            else
            {
                PartnerInfo.Show(_pr, _pc);
            }
		}

		void Click()
		{
			// A dead partner's click asks for revival with the same (id, 1) call and never opens
			// the multi-upgrade panels.
			if (_pr != null && _pr.isDeath)
			{

				callback(_pc.id, 1);
			}
			else
			{
				if (callback != null)
				{
					callback(_pc.id, 1);
				}
				
				if (_pr != null)
				{
					// On a second click within the window, each panel opens with its price only
					// when the stored copper covers it. With 5000 copper, a 10-level cost of 4000
					// opens its panel and a 100-level cost of 90000 stays hidden.
					if (show_multiUp)
					{
						double costcopper = _pr.multiUpMoney(10);
						double costcopper2 = _pr.multiUpMoney(100);
                        if (costcopper <= logcopper)
                        {
                            mult_up_10.Show();
							if(costcopper > 1000000) {
								mult_up_10.Price.text = costcopper.ToString("#.##e+0");
							} else {
								mult_up_10.Price.text = System.Math.Round(costcopper).ToString();	
							}
                            
                        }
                        else
                        {
                            mult_up_10.Hide();
                        }
                        if (costcopper2 <= logcopper)
                        {
							

							if(costcopper2 > 1000000) {
								mult_up_100.Price.text = costcopper2.ToString("#.##e+0");
							} else {
								mult_up_100.Price.text = System.Math.Round(costcopper2).ToString();	
							}
                            mult_up_100.Show();
                        }
                        else
                        {
                            mult_up_100.Hide();
                        }

                    }
                    else
                    {
                        // The first click opens a one-second window for a follow-up click.
                        show_multiUp = true;
                        StartCoroutine(ShowMultUP());
                    }
                    // Every click on a recruited partner pushes the panels' closing back to three
                    // seconds from now.
                    runHideUp();
                }
            }
        }
        /// <summary>
        /// Stops any running timer before starting a new one, so only the latest timer can close
        /// the panels.
        /// </summary>
        void runHideUp()
        {
            if (hide_mult_up != null)
            {
                StopCoroutine(hide_mult_up);
            }
            hide_mult_up = StartCoroutine(HideMultUP());
        }

        IEnumerator ShowMultUP()
        {
            yield return new WaitForSeconds(1);
            show_multiUp = false;
        }
        /// <summary>
        /// Also ends the double-click window, so the next click starts over.
        /// </summary>
        IEnumerator HideMultUP()
        {
            yield return new WaitForSeconds(3);
            show_multiUp = false;
            mult_up_10.Hide();
            mult_up_100.Hide();
        }
		
		/// <summary>
		/// Uses the same formatting rule as the row price: scientific form above 1000000, rounded
		/// otherwise.
		/// </summary>
		void UpdateMultPrice(MultUpdate mu , double hm){
			if(hm > 1000000) {
				mu.Price.text = hm.ToString("#.##e+0");
			} else {
				mu.Price.text = System.Math.Round(hm).ToString();	
			}
		}
	}
}
