/*
 * Drives one skill button. A coroutine polls every 0.2 s until UpdateSkillInfo has given it a
 * model and id, then shows the icon, remaining effect time, or a cooldown fill and countdown. The
 * click handler passes the id to onclick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections;
using MainScene;

public class SkillButtonUI : MonoBehaviour {
    public Image ETA;
    public Text CDText;
    
    private static UnityEngine.Color show = UnityEngine.Color.white;
    /// <summary>
    /// Fully transparent white, so hidden parts stay in the layout but cannot be seen.
    /// </summary>
    private static UnityEngine.Color hide = new UnityEngine.Color(1f,1f,1f,0f);

    public Action<string> onclick;

    private IHeroSkillStatusModel hero_skill_model;
    private string id = null;
    private UnityEngine.UI.Image Icon;
    private Button but;

    // Use this for initialization
    void Start () {
        Icon = GetComponent<UnityEngine.UI.Image>();
        but = GetComponent<Button>();
        but.onClick.AddListener(() => {
            if (onclick != null && id != null) {
                onclick(id);
            }
        });
        Icon.color = hide;
        ETA.color = hide;
        CDText.text = string.Empty;
        StartCoroutine(UpdateUIInfo());
    }

    private IEnumerator UpdateUIInfo() {
        // Polls until UpdateSkillInfo has supplied both the model and the id.
        for (;hero_skill_model == null || id == null;) {
            yield return new WaitForSeconds(0.2f);
        }

        LoadingUITexture luit = GetComponent<LoadingUITexture>();
        luit.ShowTexture = "icon_" + id;
        // Looked up once, for the id present at this moment; later ticks keep using this config.
        HeroSkillsConfig.Skill skill = hero_skill_model.getSkillConfig(id);
        for (;;) {
            yield return new WaitForSeconds(0.2f);
            for (;;) {
                if (hero_skill_model == null || id == null) {
                    Icon.color = hide;
                    ETA.color = hide;
                    CDText.text = string.Empty;
                    if (but.interactable) {
                        but.interactable = false;
                    }
                    yield return new WaitForSeconds(0.2f);
                } else {
                    Icon.color = show;
                    ETA.color = show;
                    CDText.text = string.Empty;
                    if (!but.interactable) {
                        but.interactable = true;
                    }
                    break;
                }
            }

            //幽灵王的技能ID为14102
            if (id == "14102") {
                if (GhostHeroAttack.isRun) {
                    if (but.interactable) {
                        but.interactable = false;
                    }
                } else {
                    if (!but.interactable) {
                        but.interactable = true;
                    }
                }
            }

            if (hero_skill_model.SkillReady(id)) {
                ETA.fillAmount = 0;
                CDText.text = string.Empty;
            } else {
                double ar = hero_skill_model.RemainingEffectiveTime(id);
                if (ar > 0) {
                    ETA.fillAmount = 0;
                    // Fractional seconds are truncated, e.g. 12.7 shows "00:12"; while the effect
                    // lasts the cooldown fill is not drawn.
                    CDText.text = DateTime.MinValue.Add(new TimeSpan(0, 0, (int)ar)).ToString("mm\\:ss");
                    continue;
                }

                TimeSpan ts = hero_skill_model.LogTime[id] - DateTime.Now;
                // Fraction of cooldown left, e.g. 15 s left of a 60 s cd gives 0.25 and "00:15";
                // minutes wrap past an hour.
                float fa = (float)ts.TotalSeconds / skill.cd;
                if (fa > 0) {
                    ETA.fillAmount = fa;
                    CDText.text = DateTime.MinValue.Add(ts).ToString("mm\\:ss");
                }
            }
        }
    }

    public void UpdateSkillInfo(IHeroSkillStatusModel skill_model, string skill_id) {
        id = skill_id;
        hero_skill_model = skill_model;
    }
}
