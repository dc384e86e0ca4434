/*
 * Fills and opens one shared partner popup through the static Show, which works on the instance
 * that Start stores in self, so Start must have run first. Show hides every skill row and draws
 * the icon, level and damage, taking them from the config start values when there is no recruited
 * partner and from the partner otherwise. It then fills one row per config skill, puts the fixed
 * reset entry in row 7, and opens the window through its WindowManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PartnerInfo : MonoBehaviour {

	static PartnerInfo self;

	public Image Icon;
	public Text Name;
	public Text Level;
    public Text ResetLevel;
	public Text Dps;
	public Text Dic;
	public GameObject SkillInfo;

	MainScene.WindowManager wm;
	List<PartnerSkillInfo> psi;
	void Start () {
		wm = this.GetComponent<MainScene.WindowManager> ();
		psi = new List<PartnerSkillInfo>();
		PartnerSkillInfo[] info = SkillInfo.GetComponentsInChildren<PartnerSkillInfo> ();
		for (int i = 0; i < info.Length; i++) {
			psi.Add(info[i]);			
		}
		self = this;
	}
	public static void Show(MainScene.IPartners pr , PartnerConfig.PartnerConfig pc){
		// Hiding all rows first keeps rows left over from a partner with more skills from staying
		// visible.
		PartnerSkillInfo.Down ();
		Texture2D texture = null;
		ReadCacheTexture2D.GetTexture2D("icon_"+pc.id+".png" , out texture);
		if (pr == null) {
			// A partner with no cached icon shows none.
			self.Icon.sprite = texture == null ? null : Sprite.Create(TexColored.Texture2DToGray(texture),new Rect(0f,0f,texture.width,texture.height),new Vector2(0.5f,0.5f),100);
			// An unrecruited partner shows its start DPS at level 1 with no reset count.
			if(pc.startDPS > 1000000) {
				self.Dps.text = pc.startDPS.ToString("#.##e+0");
			}else{
				self.Dps.text = System.Math.Round(pc.startDPS).ToString();
			}
			
			self.Level.text = "Lv 1";
			self.ResetLevel.text = string.Empty;
		} else {
			self.Icon.sprite = texture == null ? null : Sprite.Create(texture,new Rect(0f,0f,texture.width,texture.height),new Vector2(0.5f,0.5f),100);
			self.Level.text = "Lv " + pr.level.ToString();
            // Integer division: a resetlevel of 2500 shows as 2.
            self.ResetLevel.text = "重生次数:" + (pr.resetlevel/1000).ToString();

            if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                if(pr.damage > 1000000) {
				    self.Dps.text = "ATK:"+pr.damage.ToString("#.##e+0");
			    }else{
				    self.Dps.text = "ATK:"+System.Math.Round(pr.damage).ToString();
			    }
            }
            if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                if(pr.damage > 1000000) {
				    self.Dps.text = "伤害:"+pr.damage.ToString("#.##e+0");
			    }else{
				    self.Dps.text = "伤害:"+System.Math.Round(pr.damage).ToString();
			    }
            }
		}
		self.Name.text = pc.name;
		int count = 0;
		
		foreach (PartnerConfig.Skill item in pc.skills) {
			Texture2D texture2 = null;
			ReadCacheTexture2D.GetTexture2D("icon_"+item.id+".png" , out texture2);
			string level_text = string.Empty ;
			// A skill without a cached icon leaves its row hidden, but count still advances, so
			// row i always belongs to skill i.
			if (texture2 != null) {

				Sprite temp;
				if(pr != null &&pr.openSkillId.ContainsKey(item.id)){
					temp = Sprite.Create(texture2,new Rect(0f , 0f, texture2.width , texture2.height),new Vector2(0.5f, 0.5f),100);
				}else{
					temp = Sprite.Create(TexColored.Texture2DToGray(texture2),new Rect(0f , 0f, texture2.width , texture2.height),new Vector2(0.5f, 0.5f),100);
					// Locked skills are gray and show their open level; open skills are colored
					// with no label.
					level_text = "Lv\n"+item.openLevel;
				}				
				
				self.psi[count].UpdateSkill(item.name , item.description,level_text , temp);
				self.psi[count].Up();
			}

			count ++;
		}
        
        Texture2D texture3 = null;
		ReadCacheTexture2D.GetTexture2D("icon_14107.png" , out texture3);
        
        
        if (texture3 != null) {

			Sprite temp;
			// Row 7 turns colored once the partner reaches level 1000. Its sprite is cut as a
			// fixed 128 by 128 rect, so the texture must be at least that size, and the popup
			// needs at least eight rows.
			if(pr != null &&pr.level >= 1000){
				temp = Sprite.Create(texture3,new Rect(0f , 0f, 128 , 128),new Vector2(0.5f, 0.5f),100);
			}else{
				temp = Sprite.Create(TexColored.Texture2DToGray(texture3),new Rect(0f , 0f, 128 , 128),new Vector2(0.5f, 0.5f),100);
				
			}				
            if(LanguageSwitching.language == LanguageSwitching.Language.en_us){
                self.psi[7].UpdateSkill("Reincarnation", "重置这个伙伴等级，并大幅增加攻击力。","Lv\n"+1000,temp);
			    self.psi[7].Up();
            }
            if(LanguageSwitching.language == LanguageSwitching.Language.zh_cn){
                self.psi[7].UpdateSkill("重生", "重置这个伙伴等级，并大幅增加攻击力。","Lv\n"+1000,temp);
			    self.psi[7].Up();
            }
			
		}
		self.wm.SwitchToShow ();
	}
}
