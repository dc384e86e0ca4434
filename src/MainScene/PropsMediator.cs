/*
 * Connects the props panel to the hero and monster models and forwards each prop purchase click,
 * by prop id, to PropsSignal. OnRegister hands the models to the view and subscribes SendMsg;
 * OnRemove unsubscribes it.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace MainScene
{
    public class PropsMediator: Mediator
    {
        [Inject]
        public IHeroModel hero { get; set; }///英雄
        [Inject]
        public IMonsterModel monster { get; set; } ///怪兽model
        [Inject]
        public PropsView view { get; set; } ///英雄view
        [Inject]
        public PropsSignal signal { get; set; }

        public override void OnRegister()
        {
            view.Init(hero,monster);
            view.clickSignal.Listener += SendMsg;
        }
     
        public override void OnRemove()
        {
            view.clickSignal.Listener -= SendMsg;
        }

        /// <summary>
        /// 发送购买请求
        /// </summary>
        /// <param name="id"></param>
        public void SendMsg(string id)       
        {
            // Passes the id on unchanged; the purchase itself is left to the listeners of
            // PropsSignal.
            signal.Dispatch(id);            
        }

    }
}
