/*
 * Finds every PropsUI under PropsUIRoot, gives each the hero and monster models, and turns their
 * buy callbacks into clickSignal dispatches carrying the prop id.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace MainScene
{
    public class PropsView : View
    {
        public Signal<string> clickSignal = new Signal<string>();

        public GameObject PropsUIRoot;

        private PropsUI[] props_list;

        private IHeroModel hero;
        private IMonsterModel monster;

        public void Init(IHeroModel hero,IMonsterModel monster)
        {       
            // PropsUIRoot must be assigned before Init; the list is taken once, so props added
            // later are not wired.
            props_list = PropsUIRoot.GetComponentsInChildren<PropsUI>();      
            this.hero = hero;
            this.monster = monster;
            foreach (var item in props_list)
            {
                item.Init(this.hero,this.monster);
                item.buy_call_back = (id) => { clickSignal.Dispatch(id); };
            }
        }

    }
}
