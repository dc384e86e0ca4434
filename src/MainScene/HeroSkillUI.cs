/*
 * Fills one hero-skill row from a skill config and the current level, and turns its button click
 * into a skill event for the onclick handler. SetSkillID must run first, because it stores the id,
 * level, hero and model that the click listener in Start, ShowSkillInfo and UpHeroCopper all read.
 * Prices come from the config's price list, indexed by the current level. UpHeroCopper is called
 * with the hero's copper and enables the button only when the next price is affordable and the
 * hero has reached the skill's open level. Skill 14107 is handled apart: its click opens
 * ResetLevelUI instead of buying.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MainScene
{
    public class HeroSkillUI : MonoBehaviour
    {
        public Button BuyAndUplevel;
        public Text Price;
        public Text Level;
        public Text Level_Dic;
        public Text NextDic;
        public LoadingUITexture Icon;
        public Text Name;
        public Text Dic;
        public Image cop_icon;

        private string skill_id;
        private int skill_level;
        private IHeroModel hero;
        private IHeroSkillStatusModel skill_model;

        /// <summary>
        /// Receives the event kind and the skill id; while it is null, ordinary clicks do nothing.
        /// </summary>
        public System.Action<GameEvent.SkillEvent,string> onclick { get; set; }
        void Start()
        {
            BuyAndUplevel.onClick.AddListener(()=>{
                // Skill 14107 never raises Buy or Uplevel, and with no hero set its click does
                // nothing.
                if (skill_id == "14107")                {
                    if (hero != null)
                    {
                        // Each reward is a tenth of its source, truncated: hero level 57 and big
                        // checkpoint 123 give 5 and 12. The partner reward is their sum, 17, and
                        // is paid only when no partner is dead and at least one is alive.
                        if (hero.deathPartners.Count > 0 || hero.alivePartners.Count <= 0)
                        {
                            ResetLevelUI.LevelReward = (int)(hero.level * 0.1f);
                            ResetLevelUI.CheckpointReward = (int)(MonsterModel.sBigCheckpoint * 0.1f);
                            ResetLevelUI.PartnersReward = 0;
                        }
                        else
                        {
                            ResetLevelUI.LevelReward = (int)(hero.level * 0.1f);
                            ResetLevelUI.CheckpointReward = (int)(MonsterModel.sBigCheckpoint * 0.1f);
                            ResetLevelUI.PartnersReward = (int)(hero.level * 0.1f) + (int)(MonsterModel.sBigCheckpoint * 0.1f);
                        }
                        ResetLevelUI.Show();
                        // UseReset is reassigned on every click, so confirming always raises Use
                        // for this row's current skill id.
                        ResetLevelUI.UseReset = () =>
                        {
                            onclick(GameEvent.SkillEvent.Use, skill_id);
                        };
                        return;
                    }

                }
                else {
                    if (onclick != null )
                    {
                        // Level 0 means the skill is not owned yet, so the click buys it; any
                        // higher level upgrades it.
                        if (skill_level == 0)
                        {
                            onclick(GameEvent.SkillEvent.Buy, skill_id);

                        }
                        else {
                            onclick(GameEvent.SkillEvent.Uplevel, skill_id);
                        }
                    }
                
                }
            });
            
        }
        public void SetSkillID(string skill_id , int skill_level, IHeroModel hero , IHeroSkillStatusModel skill_model) {
            this.skill_id = skill_id;
            this.skill_level = skill_level;
            this.skill_model = skill_model;
            this.hero = hero;
            Icon.ShowTexture = "icon_" + this.skill_id;
            Name.text = this.skill_model.getSkillConfig(skill_id).name;
            HeroSkillsConfig.Skill cfg = this.skill_model.getSkillConfig(skill_id);
            // The {n} placeholder gets the value at the current level, which is the start value
            // plus (level - 1) steps. Start 5, step 2 and level 3 give 9. Levels 0 and 1 both show
            // the start value.
            if (skill_level <= 1)
            {
                Dic.text = cfg.description.Replace("{n}", cfg.startProperty.ToString());
            }else{                
                Dic.text = cfg.description.Replace("{n}", (cfg.startProperty+(skill_level-1)*cfg.upleveladd).ToString());
            }

            // price[i] is the cost of going from level i to i + 1. An unowned skill therefore
            // shows price[0] and level 1, and a level equal to or past the list length is the
            // maximum.
            if (skill_level < 1)
            {
                // Values above 1000000 use scientific form, so 2500000 shows as 2.5e+6.
                if (this.skill_model.getSkillConfig(skill_id).price[0] > 1000000) {
                    Price.text = this.skill_model.getSkillConfig(skill_id).price[0].ToString("#.##e+0");
                }else {
                    Price.text = this.skill_model.getSkillConfig(skill_id).price[0].ToString();
                }    
                if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                    NextDic.text = "Open Leve:" + this.skill_model.getSkillConfig(skill_id).openlevel;
                }
                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                    NextDic.text = "开放等级:"+ this.skill_model.getSkillConfig(skill_id).openlevel;
                }
                Level.text = string.Empty + 1;
            }
            else if (skill_level < this.skill_model.getSkillConfig(skill_id).price.Count)
            {
                if (this.skill_model.getSkillConfig(skill_id).price[skill_level] > 1000000) {
                    Price.text = this.skill_model.getSkillConfig(skill_id).price[skill_level].ToString("#.##e+0");
                }else {
                    Price.text = this.skill_model.getSkillConfig(skill_id).price[skill_level].ToString();    
                }    
                
                string str = string.Empty;
                // The difference between the two level values always equals upleveladd, so a step
                // of 2 shows 2. Only the zh_cn text includes it.
                str += string.Empty+ (cfg.startProperty + skill_level * cfg.upleveladd - (cfg.startProperty + (skill_level - 1) * cfg.upleveladd));
                if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                    NextDic.text = "UP Skill\n";
                }
                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                    NextDic.text = "升级增加:" + str;
                }
                Level.text = string.Empty + skill_level;
              
            }
            else
            {
                Price.text = string.Empty;
                if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                    NextDic.text = "Max Level";
                }
                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                    NextDic.text = "已升到最大等级";
                }
                // At max level the button stays off, and UpHeroCopper keeps it off because the
                // level is not below the price count.
                BuyAndUplevel.interactable = false;
                if (cop_icon != null)
                {
                    cop_icon.enabled = false;
                }
                Level.text = string.Empty + skill_level;
            }
            // A first price of 0 marks a use-only skill. This block overrides what the branches
            // above set: it shows no price and re-enables the button. While the hero is below the
            // open level, it shows the open level in the price label instead. It reads hero.level,
            // so hero must be set by this point.
            if (this.skill_model.getSkillConfig(skill_id).price[0] == 0) {

                Price.text = string.Empty;

                if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                    NextDic.text = "Use";
                    if (hero.level < this.skill_model.getSkillConfig(skill_id).openlevel)
                    {
                        Price.text = "Open Leve:" +this.skill_model.getSkillConfig(skill_id).openlevel;
                    }
                }
                
                if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                    NextDic.text = "使 用";
                    Level.text = string.Empty;
                    if (Level_Dic.enabled)
                    {
                        Level_Dic.enabled = false;
                    }
                    if (hero.level < this.skill_model.getSkillConfig(skill_id).openlevel)
                    {
                        Price.text = "开放等级:" +this.skill_model.getSkillConfig(skill_id).openlevel;
                    }
                }
                if (!BuyAndUplevel.interactable)
                {
                    BuyAndUplevel.interactable = true;
                }
                if (cop_icon != null)
                {
                    cop_icon.enabled = false;
                }
               
            }
        }
        /// <summary>
        /// Does nothing until SetSkillID has supplied a model.
        /// </summary>
        public void ShowSkillInfo () {
            if (skill_model != null)
            {
                SkillInfo.Show(skill_model.getSkillConfig(skill_id), skill_level);
            }
        }

        public void UpHeroCopper(double copper) {
            if (hero.level >= skill_model.getSkillConfig (skill_id).openlevel) {
                if (!BuyAndUplevel.interactable) {
                    BuyAndUplevel.interactable = true;
                }    
            }else{
                if (BuyAndUplevel.interactable) {
                    BuyAndUplevel.interactable = false;
                }
            }    

            // The button's final state comes from this check. It is on only if a next price
            // exists, the hero meets the open level, and copper covers price[level]. At level 2
            // with prices 10, 20, 40 and copper 35, the check compares 35 with 40 and turns the
            // button off.
            if (skill_level < skill_model.getSkillConfig(skill_id).price.Count && hero.level >= skill_model.getSkillConfig (skill_id).openlevel) {
                if (copper >= skill_model.getSkillConfig(skill_id).price[skill_level])
                {
                    if (!BuyAndUplevel.interactable) {
                        BuyAndUplevel.interactable = true;
                    }
                }else {
                    if (BuyAndUplevel.interactable) {
                        BuyAndUplevel.interactable = false;
                    }
                }
            }else{
                if (BuyAndUplevel.interactable) {
                    BuyAndUplevel.interactable = false;
                }
            }
        }
    }
}
