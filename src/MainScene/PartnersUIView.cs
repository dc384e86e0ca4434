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
        /// One panel per partner id; both Show methods go through this map, so an id never gets two
        /// entries.
        /// </summary>
        private Dictionary<string, PartnerUI> ui_list;

        public void Init()
        {
            ui_list = new Dictionary<string, PartnerUI>();
            suir = GetComponent<ScrollUIReset>();
        }
        object lo = new object();

        /// <summary>
        /// Every panel created by MakeUIPlane subscribes here; Reset unsubscribes them before
        /// destroying them.
        /// </summary>
        event Action<double> UpHeroCopperEvent;
        ScrollUIReset suir;
        /// <summary>
        /// 显示玩家可见的
        /// </summary>
        /// <param name="pr"></param>
        public void ShowPlayerParteners(IPartners pr, PartnerConfig.PartnerConfig pc)
        {
            lock (lo)
            {
                if (this.UIPlane != null)
                {
                    if (ui_list.ContainsKey(pr.id))
                        ui_list[pr.id].UpdatePartners(pr, pc);
                    else
                    {
                        PartnerUI UIplane = MakeUIPlane();

                        UIplane.UpdatePartners(pr, pc);

                        ui_list[pr.id] = UIplane;
                    }
                    // The callback is set again on every update, so existing panels also always
                    // route clicks to clickSignal.
                    ui_list[pr.id].callback = onClick;
                }
            }
        }
        /// <summary>
        /// 显示玩家不可见的
        /// </summary>
        /// <param name="pc"></param>
        public void ShowNoBuyParteners(PartnerConfig.PartnerConfig pc)
        {
            if (this.UIPlane != null)
            {
                PartnerUI UIplane = MakeUIPlane();

                UIplane.ShowBuy(pc);

                lock (lo)
                {
                    // An existing panel for this id is unsubscribed and destroyed, as Reset does,
                    // before the new one replaces it.
                    if (ui_list.ContainsKey(pc.id))
                    {
                        UpHeroCopperEvent -= ui_list[pc.id].UpHeroCopper;
                        Destroy(ui_list[pc.id].gameObject);
                    }
                    ui_list[pc.id] = UIplane;
                    ui_list[pc.id].callback = onClick;
                }
            }
        }

        public void UpHeroCopper(double copper)
        {
            if (UpHeroCopperEvent != null)
                UpHeroCopperEvent(copper);
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            lock(lo)
            {
                // Keys are copied first because the dictionary cannot be changed while it is being
                // enumerated.
                List<string> values = new List<string>();

                foreach (var item in ui_list.Keys)
                {
                    values.Add(item);
                }
                
                foreach (var item in values)
                {
                    if (ui_list.ContainsKey(item))
                    {
                        UpHeroCopperEvent -= ui_list[item].UpHeroCopper;
                        Destroy(ui_list[item].gameObject);
                    }
                }

                ui_list.Clear();
            }


            // The scroll layout is reset after the panels are destroyed so it reflects the empty
            // list.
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
            obj.transform.SetParent(transform);
            RectTransform rect = obj.GetComponent<RectTransform>();
            // Z is forced to 1 and scale to 1, because reparenting an instantiated UI object can
            // keep a stray depth and scale.
            rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x, rect.anchoredPosition3D.y, 1);
            rect.localScale = Vector3.one;
            PartnerUI partner = obj.GetComponent<PartnerUI>();
            UpHeroCopperEvent += partner.UpHeroCopper;

            suir.ResetDef();
         
            return partner;
        }
    }
}
