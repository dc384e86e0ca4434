/*
 * Renders one ability row: name, icon, level, and an upgrade button whose enabled state and label
 * come from the ability's uplevelPrice list. UpdateQuake stores the ability and level, then
 * UpQuake sets the button against the hero's funds; Update rewrites the label only when the level
 * differs from the one last rendered. ShowQuakeInfo opens the QuakInfo window for the same
 * ability.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class QuakeUI : MonoBehaviour {
    public UnityEngine.UI.Image Icon;
    public Button but;
    public Text buttext;
    public Text QuakeName;
    public Text QuakeLevel;

    private QuakeConfig.Quake quake;
    /// <summary>
    /// Index level − 1 of uplevelPrice is the cost to go up from this level; level − 1 equal to the
    /// list's Count means the top level.
    /// </summary>
    private int level;

    /// <summary>
    /// Starts at -1 so the first Update always renders the label.
    /// </summary>
    private int loglevel = -1;

    public Action callback {get; set;}

    public void UpdateQuake(QuakeConfig.Quake q, long hero_qbit, int level) {
        quake = q;
        this.level = level;
        QuakeName.text = q.name;
        // Clearing first keeps repeated UpdateQuake calls from stacking listeners.
        but.onClick.RemoveAllListeners();
        but.onClick.AddListener(() => {
            if (callback != null) {
                callback();
            }
        });

        UpQuake(hero_qbit);
        Texture2D tex = null;
        ReadCacheTexture2D.GetTexture2D("icon_"+q.id+".png", out tex);
        if(tex != null) {
            this.Icon.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
        }
    }

    public void UpQuake(long hero_qbit) {
        // E.g. prices [100, 300] at level 2 with hero_qbit 250 compares against 300 and disables
        // the button.
        if (level > 0 && (level - 1) < quake.uplevelPrice.Count) {
            if (hero_qbit >= quake.uplevelPrice[level - 1]) {
                but.interactable = true;
            } else {
                but.interactable = false;
            }
        }
        // With the same prices, level 3 makes level − 1 equal Count, so the button stays disabled.
        if ((level - 1) == quake.uplevelPrice.Count) {
            but.interactable = false;
        }
    }

    public void ShowQuakeInfo() {
        if (level < 0) {
            // Negative levels are shown as level 0, which QuakInfo draws as the greyed, not-owned
            // view.
            QuakInfo.Show(quake, 0);
        } else {
            QuakInfo.Show(quake, level);
        }
    }

    void Update() {
        // Label text depends only on level and language, so it is rebuilt when UpdateQuake changes
        // the level, not every frame.
        if (level != loglevel && level > 0 && (level - 1) < quake.uplevelPrice.Count) {
            if (LanguageSwitching.language == LanguageSwitching.Language.en_us) {
                buttext.text = "UP level need:" + quake.uplevelPrice[(level-1)].ToString();
            }
            if (LanguageSwitching.language == LanguageSwitching.Language.zh_cn) {
                buttext.text = "升级需要:" + quake.uplevelPrice[(level - 1)].ToString();
            }
            loglevel = level;
            QuakeLevel.text = " "+level.ToString();
        }
        if (level != loglevel && level > 0 && (level - 1) == quake.uplevelPrice.Count) {
            if (LanguageSwitching.language == LanguageSwitching.Language.en_us) {
                buttext.text = "Max Level";
            }
            if (LanguageSwitching.language == LanguageSwitching.Language.zh_cn) {
                buttext.text = "已达到最大等级";
            }
            loglevel = level;
            QuakeLevel.text = " "+level.ToString();
        }
    }
}
