/*
 * Drives the in-scene partner animations from the hero model on a 0.2 second poll and handles the
 * partner Reset event. OnRegister builds the view, starts the poll through ExecuteQueues and
 * subscribes Refresh. Each attack loop is given a TimingAttack callback, which dispatches a
 * partner Attack through PartnerSignal.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace MainScene
{
    public class PartnersMediator : Mediator
    {
        [Inject]
        public IHeroModel hero_model { get; set; }
        [Inject]
        public IPartnersModel pm { get; set; }
        [Inject]
        public PartnersView view { get; set; }
        [Inject]
        public PartnerSignal partnerSignal { get; set; }

        public override void OnRegister()
        {
            view.init();
            partnerSignal.Listener += Refresh;
            // Declared before it is assigned so the lambda can push itself back onto
            // ExecuteQueues.
            Action upPartners = null;
            // Self-rescheduling poll: every 0.2 seconds it syncs partner animations and attack
            // loops with the hero model's open, alive and dead lists. It ends with the view.
            upPartners = () =>
            {
                if (view == null)
                    return;

                // An exception in a pass is only logged, so the reschedule below still runs and
                // the poll keeps going.
                try
                {
                    foreach (var id in hero_model.openPartners)
                        hero_model.FlashPartners(pm.GetPlayerPartner(id));

                    foreach (var id in hero_model.openPartners)
                        view.UpdatePartners(pm.GetPlayerPartner(id));

                    // RunAttackLoop ignores ids that already have a loop or a pending delay, so
                    // calling it on every tick starts each alive partner's loop once.
                    foreach (var id in hero_model.alivePartners)
                        view.RunAttackLoop(pm.GetPartnerConfigById(id).attackInterval, id, TimingAttack(id));

                    foreach (var id in hero_model.deathPartners)
                        view.StopAttackLoop(id);
                }
                catch(Exception e)
                {
                    UnityEngine.Debug.Log(e);
                }
                ExecuteQueues.Push(upPartners, 0.2f);
            };
            ExecuteQueues.Push(upPartners, 0.2f);
            Refresh(GameEvent.PartnersEvent.Refresh, string.Empty, 0);
        }

        public override void OnRemove()
        {
            partnerSignal.Listener -= Refresh;
        }

        void Refresh(GameEvent.PartnersEvent pe, string _id, int _l)
        {
            // Attack loops are stopped and their animations hidden before the view clears its
            // flags.
            if (pe == GameEvent.PartnersEvent.Reset)
            {
                view.StopAllAttackLoop();
                view.Reset();
            }
        }

        Action TimingAttack(string id)
        {
            return () =>
            {
                // Checked each time an attack fires, so a partner that died or was removed between
                // poll ticks dispatches nothing.
                if (pm.GetPlayerPartner(id)!=null&&!pm.GetPlayerPartner(id).isDeath)
                    partnerSignal.Dispatch(GameEvent.PartnersEvent.Attack, id, 0); 
            };
        }

    }
}
