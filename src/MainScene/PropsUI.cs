/*
 * Drives one shop item button: Init loads the item's cached icon, stores the hero and monster
 * models and wires the button, and only then does FixedUpdate start its per-tick work. Each tick
 * recomputes a displayed amount from the monster's BigCheckpoint, then enables the button by the
 * hero's ingots, with ids "16103" and "16104" overriding that result. Pressing the button does not
 * buy directly: it opens the TwoStepsIdentified confirmation, which later calls buy_call_back with
 * this item's id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MainScene {
    public class PropsUI : MonoBehaviour {
        public String Id; 
        public Action<string> buy_call_back { get; set; }

        public UnityEngine.UI.Image Icon;
        public int Price;
        public Text PriceText;
        public Text BuyNumber;
        public Button Btn;

        private IHeroModel hero;
        private IMonsterModel monster;
        private bool init_static = false;

        private string logBtnStr = "购 买";

        public void Init(IHeroModel hero, IMonsterModel monster) {
            if (Id != null && Id != String.Empty) {
                Texture2D tex = null;
                // The icon sprite is replaced only when a cached texture is found for the id;
                // otherwise the prefab's sprite stays.
                ReadCacheTexture2D.GetTexture2D("icon_" + Id + ".png", out tex);
                if (tex != null) {
                    this.Icon.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
                }
            }
            this.hero = hero;
            this.monster = monster;
            // Set before the listener is added, and FixedUpdate reads hero and monster only after
            // this flag is true.
            init_static = true;
            Btn.onClick.AddListener(BuyProps);
        }

        void FixedUpdate() {
            if (init_static == true) {
                if (BuyNumber != null) {
                    // Grows exponentially with BigCheckpoint, e.g. at 0 this is 1891.5, which
                    // Math.Round's banker's rounding turns into 1892.
                    var copper = 1891.5 * Math.Exp(0.4688 * this.monster.BigCheckpoint);

                    if (copper > 1000000)  {
                        // Large values switch to short scientific form, e.g. 2,500,000 becomes
                        // "2.5e+6".
                        BuyNumber.text = Math.Round(copper).ToString("#.##e+0");
                    } else {
                        BuyNumber.text = Math.Round(copper).ToString();
                    }
                   
                }

                // Baseline state; the id checks below may override it within the same tick.
                if (hero.ingot >= Price) {
                    Btn.interactable = true;
                } else {
                    Btn.interactable = false;
                }

                if (Id == "16103") {
                    // While GhostHeroAttack.isRun is true the button stays disabled even when the
                    // price is affordable.
                    if (GhostHeroAttack.isRun) {
                        Btn.interactable = false;
                    } else {
                        if (hero.ingot >= Price) {
                            Btn.interactable = true;
                        }
                    }
                }

                // Only applies once PropsMode.slogEndTime holds an end time for this id.
                if (Id == "16104" && PropsMode.slogEndTime.ContainsKey("16104")) {
                    // Positive while the end time is still ahead; the button stays disabled for
                    // that whole span.
                    var ts = PropsMode.slogEndTime["16104"] - DateTime.Now;
                    var ts_s = ts.TotalSeconds;
                    var btnText = Btn.GetComponentInChildren<Text>();
                    if (ts_s > 0) {
                        Btn.interactable = false;
                    } else {
                        if (btnText != null) {
                            btnText.text = logBtnStr;
                        }
                        // Once expired it can be bought again, if the ingots cover the price.
                        if (hero.ingot >= Price) {
                            Btn.interactable = true;
                        }
                    }

                    if (btnText != null && ts_s > 0) {
                        // Building a DateTime from the span's ticks lets it format mm:ss; the hours
                        // are the span's whole hours, so 24 hours or more do not wrap.
                        btnText.text = ((int)ts.TotalHours).ToString("00") + new DateTime(ts.Ticks).ToString("\\:mm\\:ss");
                    }
                }
            }
        }

        void BuyProps() {
            if (buy_call_back != null) {
                // The id is copied into a local, so the confirmation action buys with the value Id
                // has at click time.
                string _id = Id;
                // yes is static, so a later click on any item replaces this pending action.
                TwoStepsIdentified.yes = () => {
                    buy_call_back(_id);
                };
                TwoStepsIdentified.Show();
            }
        }
    }

}
