/*
 * Shows one panel per quake, cloned from UIPlane, plus a draw button with holdings and price in
 * GetQuakeUIPlane. UpdatePlayerQuake creates or updates the panel for the given quake, passes the
 * hero's quakebit to every panel through the refresh event, and rebuilds the button's texts and
 * state. Panel level-up clicks and draw clicks leave as Uplevel and Buy dispatches on clickSignal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using DG.Tweening;
namespace MainScene
{
    public class QuakeView:View
    {
        public Signal<GameEvent.QuakeEvent,string> clickSignal = new Signal<GameEvent.QuakeEvent,string>();

        public GameObject UIPlane;

        public GameObject GetQuakeUIPlane;


        /// <summary>
        /// Each panel's UpQuake is subscribed once, when the panel is created.
        /// </summary>
        private event Action<long> refresh;

        ScrollUIReset suir;

        public void Init()
        {            
            suir = GetComponent<ScrollUIReset>();
        }


        private Dictionary<string, QuakeUI> ui_list = new Dictionary<string, QuakeUI>();

        public void UpdatePlayerQuake( QuakeConfig.Quake q ,int level,long buybit,long getPrice)
        {
            if (UIPlane != null && q!=null)
            {
                if (ui_list.ContainsKey(q.id))
                    ui_list[q.id].UpdateQuake(q, buybit, level);
                else
                {
                    QuakeUI ui = MakeUIPlane();
                    ui.UpdateQuake(q, buybit, level);
                    ui_list[q.id] = ui;
                    ui_list[q.id].callback = onClickUpLevel(q.id);
                    refresh += ui_list[q.id].UpQuake;
                }
                
            }
            // Runs even when q is null, so every existing panel sees the new quakebit.
            if (refresh != null)            
                refresh(buybit);     

            if (GetQuakeUIPlane != null)
            {
                Button getQuakeButton = GetQuakeUIPlane.GetComponentInChildren<Button>();
                Text getPriceText = getQuakeButton.GetComponentInChildren<Text>();
                Text holdText = GetQuakeUIPlane.GetComponentInChildren<Text>();

                // A price of -1 disables the draw button and clears its price text.
                if (getPrice == -1)
                {
                    // Only English and Chinese set texts; with any other language the texts keep
                    // their previous content.
                    if(LanguageSwitching.language==LanguageSwitching.Language.en_us)
                        holdText.text = "Hold Holy:" +buybit.ToString();
                    if(LanguageSwitching.language==LanguageSwitching.Language.zh_cn)
                        holdText.text = "持有圣物:" + buybit.ToString();

                    getQuakeButton.interactable = false;
                    getPriceText.text = string.Empty;
                }
                else
                {
                  if(LanguageSwitching.language ==LanguageSwitching.Language.en_us)
                    {
                        holdText.text = "Hold Holy:" + buybit.ToString();
                        getPriceText.text = "Get :" + getPrice.ToString();
                    }

                  if(LanguageSwitching.language ==LanguageSwitching.Language.zh_cn)
                    {
                        holdText.text = "持有圣物:" + buybit.ToString();
                        getPriceText.text = "抽取神器:" + getPrice.ToString();
                    }                                                            
                    // Listeners are cleared first so repeated updates leave exactly one onGetQuake
                    // handler.
                    getQuakeButton.onClick.RemoveAllListeners();
                    getQuakeButton.onClick.AddListener(onGetQuake);

                    // The button is enabled when quakebit covers the price: 10 against 10 enables
                    // it, 9 against 10 disables it.
                    if (buybit < getPrice)             
                        getQuakeButton.interactable = false;                    
                    else                    
                        getQuakeButton.interactable = true;                    
                }                            
            }                      
        }

        QuakeUI MakeUIPlane()
        {
            GameObject obj = GameObject.Instantiate(UIPlane);
            obj.transform.SetParent(transform);
            RectTransform rect = obj.GetComponent<RectTransform>();
            // SetParent keeps world position, so z is set to 1 and local scale back to 1
            // afterwards.
            rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x, rect.anchoredPosition3D.y, 1);
            rect.localScale = Vector3.one;
            QuakeUI quake = obj.GetComponent<QuakeUI>();
            // Subscribing the panel to refresh is left to UpdatePlayerQuake.
            suir.ResetDef();
            return quake;
        }

        void onGetQuake()
        {
            clickSignal.Dispatch(GameEvent.QuakeEvent.Buy,string.Empty);
        }

        Action onClickUpLevel(string id)
        {
            // One closure per quake id, so each panel's level-up sends its own id.
            return () =>
            {
                clickSignal.Dispatch(GameEvent.QuakeEvent.Uplevel,id);
            };
        } 




    }
}
