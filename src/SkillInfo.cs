/*
 * Shows a skill detail window for a given level through a shared instance recorded in Start. The
 * description's "{n}" is filled from startProperty, plus upleveladd scaled by level above level 1,
 * then duration and cooldown lines are added in the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillInfo : MonoBehaviour {

    private static SkillInfo self;
    private MainScene.WindowManager wm;
    public UnityEngine.UI.Image Icon;
    public Text Name;
    public Text Level;
    public Text Dic;


    void Start() {
        wm = GetComponent<MainScene.WindowManager>();
        self = this;
    }

    public static void Show(HeroSkillsConfig.Skill sk, int level) {
        Texture2D tex = null;
        ReadCacheTexture2D.GetTexture2D("icon_" + sk.id + ".png", out tex);
        // Level 0 draws a greyed icon labelled Lv 1; a skill with no cached icon shows none.
        if (level == 0) {
            self.Icon.sprite = tex == null ? null : Sprite.Create(TexColored.Texture2DToGray(tex), new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
            self.Level.text = "Lv 1";
        } else {
            self.Icon.sprite = tex == null ? null : Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
            self.Level.text = "Lv " + level.ToString();
        }
               
        string s = string.Empty;
        if (level <= 1) {
            s += sk.description.Replace("{n}", sk.startProperty.ToString())+"\n";
        } else {
            // E.g. startProperty 10, upleveladd 1.5, level 3 gives floor(14.5) = 14.
            s += sk.description.Replace("{n}", Mathf.Floor(sk.startProperty + level * sk.upleveladd).ToString()) + "\n";
        }
        // The time and cooldown lines are added only for en_us and zh_cn.
        if (LanguageSwitching.language == LanguageSwitching.Language.en_us) {
            s += "Time:" + sk.time + "s,\n";
            s += "CD:" + sk.cd + "s";
        }
        if (LanguageSwitching.language == LanguageSwitching.Language.zh_cn) {
            s += "持续时间:" + sk.time + "s,\n";
            s += "冷却时间:" + sk.cd + "s";
        }
        
        self.Dic.text = s;
        self.Name.text = sk.name;
        self.wm.SwitchToShow();
    }
}
