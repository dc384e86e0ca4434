/*
 * Drives the hero upgrade panel in UpdateHeroView. Update polls the hero model every frame to
 * refresh the name, price, damage and level text, and enables the button when copper covers the
 * price. A click dispatches -1. A second click within one second shows whichever of the x10 and
 * x100 buttons the hero can afford. Every click restarts a three-second timer that hides them
 * again. The init method must run first to store the model and attach the multi-upgrade callbacks.
 */
using MainScene;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MainScene
{
    public class UpdateHeroView : strange.extensions.mediation.impl.View
    {
        public Button button;
        public Text Name;
        public Text Price;
        public Text Herolevel;
        public Text HeroDPS;
        public Text HeroNextDPS;
        public MultUpdate mult_up_10;
        public MultUpdate mult_up_100;
        private IHeroModel _hero;

        public strange.extensions.signal.impl.Signal<int> clickSignal = new strange.extensions.signal.impl.Signal<int>();
        private bool show_multiUp;
        private Coroutine hide_mult_up;
        private string logName;

        public void init(IHeroModel hero)
        {
            this._hero = hero;
            show_multiUp = false;
            logName = StartCommand.UserName;
            Name.text = logName;
            // After dispatching, the cost of a further ten levels is read again; if it is still
            // affordable, the price label is refreshed 0.1 s later, and if not, the button is
            // hidden.
            mult_up_10.up_call_back = () =>
            {
                clickSignal.Dispatch(10);
                double hm = _hero.multiUpMoney(10);
                if (hm > _hero.copper)
                {
                    mult_up_10.Hide();
                }
                else
                {
                    StartCoroutine(UpdateMultPrice(mult_up_10, hm));
                }
                runHideUp();
            };
            mult_up_100.up_call_back = () =>
            {
                clickSignal.Dispatch(100);
                double hm = _hero.multiUpMoney(100);
                if (hm > _hero.copper)
                {
                    mult_up_100.Hide();
                }
                else
                {
                    StartCoroutine(UpdateMultPrice(mult_up_100, hm));
                }
                runHideUp();
            };
        }

        public void Update()
        {
            if (logName != StartCommand.UserName)
            {
                logName = StartCommand.UserName;
                Name.text = logName;
            }
            if (_hero != null)
            {
                if (_hero.upmoney > 1000000)
                {
                    // Amounts above one million use a short exponent form, e.g. 2,345,678 →
                    // "2.35e+6"; smaller amounts are rounded to whole numbers.
                    Price.text = _hero.upmoney.ToString("#.##e+0");
                }
                else
                {
                    Price.text = Math.Round(_hero.upmoney).ToString();
                }
                // Buff 17201 adds to a base of 1, e.g. 0.25 makes the shown damage 1.25 × the
                // model's damage.
                double damage = _hero.damage * (1 + GlobalProperty.GetBuff("17201"));
                double next_damage = _hero.next_damage * (1 + GlobalProperty.GetBuff("17201"));
                // The threshold is checked on the unbuffed damage, while the text shows the buffed
                // value.
                if (_hero.damage > 1000000)
                {
                    HeroDPS.text = damage.ToString("#.##e+0");
                    // Only en_us and zh_cn set this text; in any other language it keeps its
                    // previous value.
                    if (LanguageSwitching.language == LanguageSwitching.Language.en_us)
                    {
                        HeroNextDPS.text = "Next level +" + (next_damage - damage).ToString("#.##e+0");
                    }
                    if (LanguageSwitching.language == LanguageSwitching.Language.zh_cn)
                    {
                        HeroNextDPS.text = "下一级 +" + (next_damage - damage).ToString("#.##e+0");
                    }
                }
                else
                {
                    HeroDPS.text = Math.Round(damage).ToString();
                    if (LanguageSwitching.language == LanguageSwitching.Language.en_us)
                    {
                        HeroNextDPS.text = "Next level +" + Math.Round(next_damage - damage).ToString();
                    }
                    if (LanguageSwitching.language == LanguageSwitching.Language.zh_cn)
                    {
                        HeroNextDPS.text = "下一级 +" + Math.Round(next_damage - damage).ToString();
                    }
                }
                
                Herolevel.text = _hero.level.ToString();
            }
            // The button is usable exactly when copper is at least the single-level price.
            if (_hero.copper >= _hero.upmoney)
            {
                button.interactable = true;
            }
            else
            {
                button.interactable = false;
            }
        }

        public void OnClick()
        {
            clickSignal.Dispatch(-1);
            // show_multiUp is true only during the second after an earlier click, so this branch
            // handles a quick second click.
            if (show_multiUp)
            {
                double hm10 = _hero.multiUpMoney(10);
                double hm100 = _hero.multiUpMoney(100);
                if (hm10 <= _hero.copper)
                {
                    mult_up_10.Show();
                    if (hm10 > 1000000)
                    {
                        mult_up_10.Price.text = hm10.ToString("#.##e+0");
                    }
                    else
                    {
                        mult_up_10.Price.text = Math.Round(hm10).ToString();
                    }
                }
                else
                {
                    mult_up_10.Hide();
                }
                if (hm100 <= _hero.copper)
                {
                    mult_up_100.Show();
                    if (hm100 > 1000000)
                    {
                        mult_up_100.Price.text = hm100.ToString("#.##e+0");
                    }
                    else
                    {
                        mult_up_100.Price.text = Math.Round(hm100).ToString();
                    }
                }
                else
                {
                    mult_up_100.Hide();
                }
                // Cleared so that the next click starts a new one-second window instead of showing
                // the buttons again.
                show_multiUp = false;
            }
            else
            {
                show_multiUp = true;
                StartCoroutine(ShowMultUP());
            }
            runHideUp();
            gameObject.SendMessageUpwards("ResetDef");
        }

        /// <summary>
        /// Stops any pending hide and starts a fresh three-second one, so the multi buttons stay
        /// until three seconds pass without a click.
        /// </summary>
        private void runHideUp()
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
        IEnumerator HideMultUP()
        {
            yield return new WaitForSeconds(3);
            show_multiUp = false;
            mult_up_10.Hide();
            mult_up_100.Hide();
        }

        /// <summary>
        /// The short delay lets the new cost show after the click instead of in the same frame.
        /// </summary>
        IEnumerator UpdateMultPrice(MultUpdate mu,double hm)
        {
            yield return new WaitForSeconds(0.1f);
            if (hm > 1000000)
            {
                mu.Price.text = hm.ToString("#.##e+0");
            }
            else
            {
                mu.Price.text = Math.Round(hm).ToString();
            }
        }
    }
}
