
/*
 * Turns UpdateHeroView clicks into UP_HERO_LEVEL hero actions. The single-upgrade click arrives as
 * -1 and is sent as one level; the multi-upgrade counts 10 and 100 pass through unchanged.
 */
namespace MainScene
{
    public class UpdateHeroMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject] public IHeroModel model { get; set; }
        [Inject] public HeroActionSignal heroactionSignal { get; set; }
        [Inject] public UpdateHeroView view { get; set; }
        public override void OnRegister()
        {
            view.init(model);
            view.clickSignal.Listener += onClick;
        }

        public override void OnRemove()
        {
            view.clickSignal.Listener -= onClick;
        }

        private void onClick(int l)
        {
            if (l == -1)
            {
                heroactionSignal.Dispatch(GameEvent.UP_HERO_LEVEL, 1);
            }
            else
            {
                heroactionSignal.Dispatch(GameEvent.UP_HERO_LEVEL, l);
            }
        }
    }
}
