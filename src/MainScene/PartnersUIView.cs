/*
 * Keeps one panel per partner id, cloned from the UIPlane template, and relays panel clicks out
 * through clickSignal. Every panel made is subscribed to an internal copper event so UpHeroCopper
 * reaches them all; ShowNoBuyPartners and Reset unsubscribe panels as they destroy them. Init must
 * run before any other call, since it creates the map and fetches the ScrollUIReset used after
 * each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace MainScene
{
    public class PartnersUIView : View
    {
        public Signal<string,int> clickSignal = new Signal<string,int>();
     
        /// <summary>
        /// 预置UI位置
        /// </summary>
        public GameObject UIPlane;

        /// <summary>
        /// Partner id to its current panel; guarded by lockobj in the show and reset methods.
        /// </summary>
        private Dictionary<string, PartnerUI> ui_list;

        public void Init()
        {
            ui_list = new Dictionary<string, PartnerUI>();
            suir = GetComponent<ScrollUIReset>();
        }
        object lockobj = new object();

        event Action<double> UpHeroCopperEvent;
        ScrollUIReset suir;
        /// <summary>
        /// 显示玩家可见的
        /// </summary>
        /// <param name="pr"></param>
        public void ShowPlayerPartners(IPartners pr, PartnerConfig.PartnerConfig pc)
        {
            lock (lockobj)
            {
                if (this.UIPlane != null)
                {
                    // An existing panel for the id, which may be a buy panel, is updated in place
                    // instead of being recreated.
                    if (ui_list.ContainsKey(pr.id))
                        ui_list[pr.id].UpdatePartners(pr, pc);
                    else
                    {
                        PartnerUI panel = MakeUIPlane();

                        panel.UpdatePartners(pr, pc);

                        ui_list[pr.id] = panel;
                    }
                    // The click callback is reassigned on every call, whether the panel is new or
                    // reused.
                    ui_list[pr.id].callback = onClick;
                }
            }
        }
        /// <summary>
        /// 显示玩家不可见的
        /// </summary>
        /// <param name="pc"></param>
        public void ShowNoBuyPartners(PartnerConfig.PartnerConfig pc)
        {
            if (this.UIPlane != null)
            {
                // The new panel is built and subscribed to the copper event before the lock is
                // taken; the old one is only replaced inside it.
                PartnerUI panel = MakeUIPlane();

                panel.ShowBuy(pc);

                lock (lockobj)
                {
                    // An existing panel for this id is unsubscribed and destroyed, as Reset does,
                    // before the new one replaces it.
                    if (ui_list.ContainsKey(pc.id))
                    {
                        UpHeroCopperEvent -= ui_list[pc.id].UpHeroCopper;
                        Destroy(ui_list[pc.id].gameObject);
                    }
                    ui_list[pc.id] = panel;
                    ui_list[pc.id].callback = onClick;
                }
            }
        }

        public void UpHeroCopper(double copper)
        {
            // Does nothing while no panel exists.
            if (UpHeroCopperEvent != null)
                UpHeroCopperEvent(copper);
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            lock(lockobj)
            {
                List<string> keys = new List<string>();

                foreach (var item in ui_list.Keys)
                {
                    keys.Add(item);
                }
                
                foreach (var item in keys)
                {
                    if (ui_list.ContainsKey(item))
                    {
                        UpHeroCopperEvent -= ui_list[item].UpHeroCopper;
                        Destroy(ui_list[item].gameObject);
                    }
                }

                ui_list.Clear();
            }


            // The scroll layout is reset once, after all panels are gone.
            suir.ResetDef();
        }
        /// <summary>
        /// 按键点击传递
        /// </summary>
        /// <param name="id"></param>
        void onClick(string id,int num)
        {
            clickSignal.Dispatch(id,num);
        }
        /// <summary>
        /// 新玩家
        /// </summary>
        PartnerUI MakeUIPlane()
        {
            GameObject obj = GameObject.Instantiate(UIPlane);
            // SetParent keeps world position, so z and scale are set back afterwards: local scale
            // 1 and z 1, with x and y kept.
            obj.transform.SetParent(transform);
            RectTransform rect = obj.GetComponent<RectTransform>();
            rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x, rect.anchoredPosition3D.y, 1);
            rect.localScale = Vector3.one;
            PartnerUI partner = obj.GetComponent<PartnerUI>();
            // The panel now receives copper updates; callers store it in ui_list so it can be
            // unsubscribed when destroyed.
            UpHeroCopperEvent += partner.UpHeroCopper;

            suir.ResetDef();
         
            return partner;
        }
    }
}
