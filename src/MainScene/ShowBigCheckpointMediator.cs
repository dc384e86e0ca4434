/*
 * Connects the checkpoint display view to the monster model and to scene-switch signals: true
 * plays the mask transition, false refreshes the display directly.
 */
using MainScene;

namespace MainScene
{
    public class ShowBigCheckpointMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]public IMonsterModel model { get; set; }
        [Inject] public ShowBigCheckpointView view { get; set; }

        [Inject] public SwitchScenesSignal switchScenesSignal { get; set; }

        public override void OnRegister()
        {
            view.init(model);
            switchScenesSignal.Listener += Refresh;
        }

        public override void OnRemove()
        {
            switchScenesSignal.Listener -= Refresh;
        }

        /// <summary>
        /// 刷新关卡
        /// </summary>
        private void Refresh(bool f)
        {
            if (f == true)
            {
                view.MaskShow();
            }
            else
            {
                view.Refresh();
            }
        }
    }
}
