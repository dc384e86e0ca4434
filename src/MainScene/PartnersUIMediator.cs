/*
 * Manages the partner shop list. Owned partners get full panels, while unowned ones wait in
 * noopenList in price-list order and are revealed one at a time as buy panels. Copper rewards and
 * hero actions check whether the next unowned partner has become affordable, and a partner Refresh
 * reveals the next one once the last revealed partner (logpar) is alive. View clicks return as
 * Buy, Uplevel or Revival dispatches on PartnerSignal, and a Reset event rebuilds everything from
 * the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using System.Collections;
namespace MainScene
{
    public class PartnersUIMediator : Mediator
    {
        [Inject]
        public IHeroModel hero_model { get; set; }
        [Inject]
        public IPartnersModel pm { get; set; }

        [Inject]
        public PartnersUIView view { get; set; }

        [Inject]
        public HeroActionSignal heroActionSignal { get; set; }

        [Inject]
        public RewardSignal rewardSignal { get; set; }

        [Inject]
        public PartnerSignal partnerSignal { get; set; }
        /// <summary>
        /// Unowned partners in the order GetPartnerPriceList returns them; each is dequeued once,
        /// when it is revealed.
        /// </summary>
        Queue<PartnerConfig.PartnerConfig> noopenList;        
        string logpar;
        /// <summary>
        /// Kept in a field so the same delegate instance can be removed in OnRemove.
        /// </summary>
        Action<string,int> heroaction ;
        public override void OnRegister()
        {
            view.Init();
            noopenList = new Queue<PartnerConfig.PartnerConfig>();
            logpar=string.Empty;
            NoopenRefresh();
            // With no partner owned, the first queued partner is revealed right away instead of
            // waiting for copper.
            if(hero_model.openPartners.Count<1)
                showNoBuy();  
            showNextPartner(GameEvent.REWARD_COPPERS, 0);

            heroaction = (x, y) => { showRefresh(); };

           rewardSignal.Listener += showNextPartner;
           view.clickSignal.Listener += BuyOrUpLevel;
           partnerSignal.Listener += Refresh;
           heroActionSignal.Listener += heroaction;
        }


        public override void OnRemove()
        {
            view.clickSignal.Listener -= BuyOrUpLevel;
            rewardSignal.Listener -= showNextPartner;
            partnerSignal.Listener -= Refresh;
            heroActionSignal.Listener -= heroaction;
        }


        /// <summary>
        /// 初始化未开启队列，和以开启队列
        /// </summary>
        void NoopenRefresh()
        {
            foreach (var prc in pm.GetPartnerPriceList())
            {
                // An owned id that is in neither the alive nor the dead list gets a buy panel
                // instead of a player panel.
                if (hero_model.openPartners.Contains(prc.id))
                {
                    if (hero_model.alivePartners.Contains(prc.id))
                        view.ShowPlayerPartners(pm.GetPlayerPartner(prc.id), prc);
                    else if (hero_model.deathPartners.Contains(prc.id))
                        view.ShowPlayerPartners(pm.GetPlayerPartner(prc.id), prc);
                    else
                        view.ShowNoBuyPartners(prc);
                }
                else noopenList.Enqueue(prc);
            }
        }

        void BuyOrUpLevel(string id,int l)
        {
            // Dead owned partners are revived and alive ones levelled with the clicked amount;
            // anything else is a purchase with the amount fixed at 1.
            if (hero_model.openPartners.Contains(id) && pm.GetPlayerPartner(id).isDeath)
                partnerSignal.Dispatch(GameEvent.PartnersEvent.Revival, id, l);
            else if (hero_model.alivePartners.Contains(id))
                partnerSignal.Dispatch(GameEvent.PartnersEvent.Uplevel, id, l);
            else
                partnerSignal.Dispatch(GameEvent.PartnersEvent.Buy, id, 1);
        }
        /// <summary>
        /// 增加新的显示Partner
        /// </summary>
        void showNextPartner(string event_type, double reward)
        {
            if (event_type == GameEvent.REWARD_COPPERS)
            {
                showRefresh();
            }
        }
        /// <summary>
        /// 刷新UI上的显示
        /// </summary>
        void showRefresh()
        {
            // At most one partner is revealed per call, and only when copper strictly exceeds its
            // start price: with a start price of 500, copper 500 reveals nothing and 501 reveals
            // it.
            if (noopenList.Count > 0 && hero_model.copper >noopenList.Peek().startPrice)
                showNoBuy();
            view.UpHeroCopper(hero_model.copper);
            // Panels get the copper value now and again on the next frame, when DelayCopperData
            // reads the model once more.
            StartCoroutine(DelayCopperData());
        }

        void showNoBuy()
        {
            if (noopenList.Count > 0)
            {
                PartnerConfig.PartnerConfig pc = noopenList.Dequeue();
                view.ShowNoBuyPartners(pc);
                logpar=pc.id;
            }
        }


        void Refresh(GameEvent.PartnersEvent pe,string id,int _l)
        {
            if(pe==GameEvent.PartnersEvent.Reset)
            {
                logpar=string.Empty;
                view.Reset();
                noopenList.Clear();
                NoopenRefresh();
                return;
            }
            if (pe == GameEvent.PartnersEvent.Refresh)
            {
                IPartners temp = pm.GetPlayerPartner(id);
                if (temp != null)
                    view.ShowPlayerPartners(temp, pm.GetPartnerConfigById(id));

                // Once the last revealed partner has been bought and is alive, the next queued
                // partner is revealed in its place.
                if (hero_model.alivePartners.Contains(logpar)) //激活替补
                   showNoBuy();
                
                view.UpHeroCopper(hero_model.copper);
            }
        }

        IEnumerator DelayCopperData()
        {
            yield return null;
            view.UpHeroCopper(hero_model.copper);
        }
    }
}
