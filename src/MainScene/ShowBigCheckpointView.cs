/*
 * Shows the current big checkpoint number and picks the background textures that go with it, based
 * on IMonsterModel.BigCheckpoint. On a multiple of 5, Refresh plays a mask animation first and
 * Switch runs 1.4 s later; otherwise Switch runs at once. The ShowBigCheckpointView init method
 * must run before any other method, because they all read _model.
 */
using MainScene;
using UnityEngine;
using UnityEngine.UI;

namespace MainScene
{
    public class ShowBigCheckpointView : strange.extensions.mediation.impl.View
    {
        public Text ShowCheckpoint;//显示的关卡
        public int Offset;//偏移值

        public GameObject UIMask;//遮罩
        private IMonsterModel _model;
        private int log_checkpoint;

        public LoadingStaticTexture Background;
        public LoadingUITexture BackgroundIcon;

        public void init(IMonsterModel mm)
        {
            this._model = mm;
            // Because this starts at 0, the label is not written while BigCheckpoint is still 0.
            log_checkpoint = 0;
            Switch();
        }

        public void Refresh()
        {
            if (_model.BigCheckpoint % 5 == 0)
            {
                MaskShow();
            }
            else
            {
                Switch();
            }   
        }

        public void MaskShow()
        {
            if (UIMask != null)
            {
                UIMask.SetActive(true);
                UIMask.SendMessage("PlayAnim", _model.BigCheckpoint, SendMessageOptions.DontRequireReceiver);
            }
            // Switch is called by name after 1.4 s, which gives the mask animation time to cover
            // the change.
            Invoke("Switch", 1.4f);
        }

        public void Switch()
        {
            // The label changes only when the checkpoint has changed and the shown number,
            // checkpoint + Offset, is at most 5000.
            if (log_checkpoint != _model.BigCheckpoint && _model.BigCheckpoint + Offset <= 5000)
            {
                ShowCheckpoint.text = (_model.BigCheckpoint + Offset).ToString();
                log_checkpoint = _model.BigCheckpoint;
            }

            if (Background != null)
            {
                int texturenum;
                if (_model.BigCheckpoint / 5 < 1)
                {
                    texturenum = 1;
                }
                else
                {
                    // Every five checkpoints move to the next of ten textures, e.g. 37 → 37/5 = 7
                    // → 7 % 10 + 1 = "8"; checkpoints below 5 use "1".
                    texturenum = _model.BigCheckpoint / 5 % 10 + 1;
                }
                
                if(texturenum > 0)
                {
                    Background.ShowTexture = texturenum.ToString();
                }
                else
                {
                    Background.ShowTexture = 10.ToString();
                }
            }

            if (BackgroundIcon != null)
            {
                int texturenum;
                if ((_model.BigCheckpoint + Offset) / 5 < 1)
                {
                    texturenum = 1;
                }
                else
                {
                    texturenum = (_model.BigCheckpoint + Offset) / 5 % 10 + 1;
                }
                // The name is group_position, with a remainder of 0 shown as 5, e.g. 12 → "3_2"
                // and 10 → "3_5", while 6 to 9 give "2_1" to "2_4".
                if ((_model.BigCheckpoint + Offset) % 5 < 1)
                {
                    BackgroundIcon.ShowTexture = texturenum + "_5";
                }
                else
                {
                    BackgroundIcon.ShowTexture = texturenum + "_" + (_model.BigCheckpoint + Offset) % 5;
                }
            }
        }
    }
}
