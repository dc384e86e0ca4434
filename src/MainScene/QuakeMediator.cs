/*
 * Keeps the quake panels and the draw button in step with the hero's quake levels and quakebit.
 * OnRegister draws the button first, then a panel for each owned quake, and pushes each level into
 * the quake model. QuakeSignal Refresh events repeat this, while view clicks and scene switches
 * become QuakeSignal dispatches.
 */
using System;
using System.Linq;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace MainScene
{
    public class QuakeMediator:Mediator
    {
        [Inject]
        public IHeroModel hero { get; set; }
        [Inject]
        public SwitchScenesSignal switchScene { get; set; }
        [Inject]
        public IQuakeModel qmodel { get; set; }
        [Inject]
        public QuakeSignal qsig { get; set; }
        [Inject]
        public QuakeView view { get; set; }


        public override void OnRegister()
        {         
            view.Init();
            switchScene.Listener += sendReward;    
            view.clickSignal.Listener += onClick;
            qsig.Listener += Refresh;
            // A null quake updates only the holdings text and the draw button; the next price
            // comes from how many quakes the hero owns.
            view.UpdatePlayerQuake(null,-1,hero.quakebit, qmodel.getNextPrice(hero.quakes.Count));
            foreach (var item in hero.quakeLevel.Keys)
            {
                QuakeConfig.Quake quake = qmodel.findQuakeById(item);
                view.UpdatePlayerQuake(quake,hero.quakeLevel[item],hero.quakebit,qmodel.getNextPrice(hero.quakes.Count));
                qmodel.Refresh(item,hero.quakeLevel[item]);
            }
        }       

        public override void OnRemove()
        {         
            switchScene.Listener -= sendReward;
            view.clickSignal.Listener -= onClick;
            qsig.Listener -= Refresh;
        }
        

        void Refresh(GameEvent.QuakeEvent qe,string id)
        {
            if(qe==GameEvent.QuakeEvent.Refresh)
            {
                QuakeConfig.Quake config;
                // A non-empty id updates that quake's panel; an empty id refreshes only the draw
                // button and holdings.
                if (id!=string.Empty)
                {
                    config = qmodel.findQuakeById(id);
                    view.UpdatePlayerQuake(config, hero.quakeLevel[config.id], hero.quakebit, qmodel.getNextPrice(hero.quakes.Count));
                }
                else                
                 view.UpdatePlayerQuake(null, -1, hero.quakebit, qmodel.getNextPrice(hero.quakes.Count));

                // Every owned level is pushed back into the model, not only the one that changed.
                foreach (var item in hero.quakeLevel.Keys)
                {
                    qmodel.Refresh(item, hero.quakeLevel[item]);
                }


            }
        }

        void sendReward(bool f)
        {
            // Each scene switch dispatches AddQuakeBit, whatever the flag.
            qsig.Dispatch(GameEvent.QuakeEvent.AddQuakeBit, string.Empty);
        }

        void onClick(GameEvent.QuakeEvent e,string id)
        {                                
            qsig.Dispatch(e ,id);        
        }
    }
}
