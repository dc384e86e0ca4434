/*
 * Controls the partner animations placed as children of this view and runs one timed attack
 * coroutine per partner id. init maps each child PartnerAnim by its id; UpdatePartners shows an
 * animation as alive or dead. RunAttackLoop starts a delayed, repeating attack that calls OnAttack
 * on the animation with the caller's callback, and partnerAttackloop tracks these so a repeated
 * start is ignored and the stop methods can end them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;
namespace MainScene
{
    public class PartnersView : View
    {
        private Dictionary<string, PartnerAnim> mapPartner;
        private Dictionary<string, Coroutine> partnerAttackloop; 
        object lockobj = new object();
        public void init()
        {
            mapPartner = new Dictionary<string, PartnerAnim>();
            partnerAttackloop = new Dictionary<string, Coroutine>();
            PartnerAnim[] anims = GetComponentsInChildren<PartnerAnim>();
            foreach (PartnerAnim anim in anims){
                // Children with the same id overwrite each other, so the last one found wins.
                mapPartner[anim.id] = anim;
            }
        }

        /// <summary>
        /// 显示动态精灵
        /// </summary>
        /// <param name="par"></param>
        public void UpdatePartners(IPartners par)
        {
            // Ids with no child animation are ignored; otherwise both branches show the animation
            // and re-run Init, differing only in the Death flag.
            if (!par.isDeath)
            {
                if (mapPartner.ContainsKey(par.id))
                {
                    mapPartner[par.id].Show = true;
                    mapPartner[par.id].Death = false;
                    mapPartner[par.id].Init();
                }
            }
            else
            {
                if (mapPartner.ContainsKey(par.id))
                {
                    mapPartner[par.id].Show = true;
                    mapPartner[par.id].Death = true;
                    mapPartner[par.id].Init();
                }
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {            
            // Only flags are cleared here; running attack loops are left alone, so
            // PartnersMediator stops them first.
            foreach (var item in mapPartner.Values)
            {
                item.Death = false;
                item.Show = false;
            }
        }
        /// <summary>
        /// Partner 攻击循环
        /// </summary>
        /// <param name="time"></param>
        /// <param name="id"></param>
        /// <param name="oncomplete"></param>
        public void RunAttackLoop(float time, string id, Action oncomplete)
        {
            lock (lockobj)
            {
                if (!partnerAttackloop.ContainsKey(id))
                {
                    // Each loop starts after a random 0 to 1.7 second delay so partners do not
                    // attack in sync.
                    // The delay is stored under the id too, so a poll during the delay starts no
                    // second loop and a StopAttackLoop during the delay cancels it.
                    partnerAttackloop[id] = StartCoroutine(RandomDelay(() =>
                    {
                        // Replaces the delay's entry with the repeating loop once the delay ends.
                        partnerAttackloop[id] = StartCoroutine(attackLoop(time, id, oncomplete));
                    }));
                }
            }
        }
        /// <summary>
        /// 队员死亡，停止攻击
        /// </summary>
        /// <param name="id"></param>
        public void StopAttackLoop(string id)
        {
            lock (lockobj)
            {
                if (partnerAttackloop.ContainsKey(id))
                {
                    // Stops whichever coroutine the id holds, the delay or the loop, and removes
                    // the entry so a later RunAttackLoop starts afresh.
                    StopCoroutine(partnerAttackloop[id]);
                    partnerAttackloop.Remove(id);
                }
            }
        }

        public void StopAllAttackLoop()
        {
            lock (lockobj)
            {
                // Keys are copied first because the map is cleared inside the loop below.
                List<string> keys = new List<string>();

                foreach (var item in partnerAttackloop.Keys)
                {
                    keys.Add(item);
                }

                foreach (var item in keys)
                {
                    mapPartner[item].Show = false;
                    mapPartner[item].Death = false;
                    mapPartner[item].Remove();

                    // StopAllCoroutines ends every delay and loop on this view at once; repeating
                    // it for later keys changes nothing more.
                    this.StopAllCoroutines();
                    partnerAttackloop.Clear();
                }

            }
        }


        IEnumerator RandomDelay(Action ac)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0, 1.7f));
            ac();
        }

        IEnumerator attackLoop(float time, string id, Action oncomplete)
        {
            while (true)
            {
                // The buff shortens the interval by its percentage: with time 2 and a buff of 100
                // the wait is 2 / (1 + 1) = 1 second.
                if (GlobalProperty.GetBuff("17705") > 0)
                    yield return new WaitForSeconds((float)(time / (1 + GlobalProperty.GetBuff("17705") / 100)));
                else
                    yield return new WaitForSeconds(time);

                // Runs until stopped; each pass hands oncomplete to the animation's OnAttack.
                mapPartner[id].OnAttack(oncomplete);
            }
        }

    }
}
