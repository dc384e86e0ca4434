/*
 * Shows a detail window for one ability at a given level, filling a shared instance through the
 * static Show. Start records that instance and its WindowManager, so Show needs Start to have run
 * first. The level text lists each skill's value at the current level and at the next one, and
 * switches to a max-level notice once the level passes max_level.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuakInfo : MonoBehaviour {

    public UnityEngine.UI.Image Icon;
    public Text Name;
    public Text Level;
    public Text LevelDic;
    public Text NextLevelDic;
    public Text QuakDic;

    /// <summary>
    /// Written by Start and read by the static Show, which uses whichever instance started last.
    /// </summary>
    private static QuakInfo self;
    private MainScene.WindowManager wm;

    void Start() {
        wm = GetComponent<MainScene.WindowManager>();
        self = this;
    }

    public static void Show(QuakeConfig.Quake qc, int level) {
        Texture2D tex = null;
        ReadCacheTexture2D.GetTexture2D("icon_" + qc.id + ".png", out tex);
        // Level 0 means not owned: the icon is greyed and shown as Lv 1. An ability with no cached
        // icon shows none.
        if (level == 0) {
            self.Icon.sprite = tex == null ? null : Sprite.Create(TexColored.Texture2DToGray(tex), new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
            self.Level.text = "Lv 1";
        } else {
            self.Icon.sprite = tex == null ? null : Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
            self.Level.text = "Lv " + level.ToString();
        }
        
        self.Name.text = qc.name;
        self.QuakDic.text = qc.description;
        string levelDic = string.Empty;
        string nextLevelDic = string.Empty;
        // Only each skill's first prop is used; its value grows by upvalue per level and replaces
        // the "{n}" placeholder in the skill's name.
        foreach (QuakeConfig.Skill sk in qc.skill) {
            if (level > 0 && level- 1 < qc.max_level) {
                // Next-level value, e.g. value 10, upvalue 2, level 3 gives 16.
                float pv = sk.prop[0].value + sk.prop[0].upvalue * level;
                nextLevelDic += sk.name.Replace("{n}", pv.ToString())+",";
            }
            // Uses <= where the next-level check uses <, so at level max_level+1 only the current
            // line is built.
            if (level > 0 && level - 1 <= qc.max_level) {
                // Current-level value; with the same example, level 3 gives 10 + 2 × 2 = 14.
                float pv = sk.prop[0].value + sk.prop[0].upvalue * (level - 1);
                levelDic += sk.name.Replace("{n}", pv.ToString())+",";
            }
        }
        if (nextLevelDic.Length > 0) {
            nextLevelDic = nextLevelDic.Substring(0, nextLevelDic.Length -1);
        }
        // The max-level notice is set only for en_us and zh_cn; any other language keeps the built
        // list.
        if (LanguageSwitching.language == LanguageSwitching.Language.en_us) {
            if (level - 1 >= qc.max_level) {
                nextLevelDic = "Max Level";
            }
        }
        if (LanguageSwitching.language == LanguageSwitching.Language.zh_cn) {
            if (level - 1 >= qc.max_level) {
                nextLevelDic = "已升到最大等级";
            }
        }
        // Trailing comma is trimmed (the built list's, before the max-level text); when levelDic is
        // empty LevelDic keeps its previous text.
        if (levelDic.Length > 0) {
            levelDic = levelDic.Substring(0, levelDic.Length -1);
            self.LevelDic.text = levelDic;
        }
        
        
        // With no next-level text (e.g. level 0) the field is cleared rather than left stale.
        if (nextLevelDic != string.Empty) {
            if (LanguageSwitching.language == LanguageSwitching.Language.en_us) {
                self.NextLevelDic.text = "Next Level:\n" + "  " + nextLevelDic;
            }
            if (LanguageSwitching.language == LanguageSwitching.Language.zh_cn) {
                self.NextLevelDic.text = "下一级:\n" + "  " + nextLevelDic;
            }
        } else {
            self.NextLevelDic.text = string.Empty;
        }
        
        // The window is shown only after every text field has been filled.
        self.wm.SwitchToShow();
    }
}
