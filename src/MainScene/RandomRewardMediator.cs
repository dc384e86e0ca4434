/*
 * Turns each click on the random reward into a copper reward dispatch on RewardSignal, sized by
 * the monster model's BigCheckpoint.
 */
using System;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace MainScene
{
    public class RandomRewardMediator:Mediator
    {
        [Inject]
        public RandomRewardView view { get; set; }
        [Inject]
        public RewardSignal rewardSignal { get; set; }
        [Inject]
        public IMonsterModel mmodel { get; set; }
        
        public override void OnRegister()
        {
            view.Init();
            view.onclick.AddListener(Click);
        }

        public override void OnRemove()
        {
            view.onclick.RemoveListener(Click);
        }

        void Click()
        {                             
            // The reward grows about 59% per checkpoint: 4.2035 at checkpoint 0, about 6.68 at 1
            // and about 434 at 10.
            rewardSignal.Dispatch(GameEvent.REWARD_COPPERS, 4.2035*Math.Exp(0.4637*mmodel.BigCheckpoint));          
        }
        
    }
}
