/*
 * Shows the offline copper reward and turns a press on any GetCopper button into an onclick
 * dispatch carrying that button's array position. Close parks the panel at HidePosition, hides it
 * through the WindowManager and disables the buttons.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using DG.Tweening;
namespace MainScene
{
    public class OfflineRewardView : View
    {
        public Signal<int> onclick = new Signal<int>();
        public Text RewardNumber;
        public WindowManager wm;
        public Button[] GetCopper;         
        public Vector3 HidePosition;
        public void init()
        {
            if (StartCommand.OfflineReward < 1)
                Close();

            // Values above one million are shown as a short exponent (2500000 shows "2.5e+6");
            // smaller ones are rounded up (1234.2 shows "1235").
            if (StartCommand.OfflineReward > 1000000)
                RewardNumber.text = StartCommand.OfflineReward.ToString("#.##e+0");
            else
                RewardNumber.text = Math.Ceiling(StartCommand.OfflineReward).ToString ();
            int i = 0;
            foreach (var item in GetCopper)
            {
                // Copying i gives each listener its own index; capturing i itself would make every
                // button dispatch the final count.
                int index = i;
                item.onClick.AddListener(() => { onclick.Dispatch(index); });
                i++;
            }
        }

        public void Close()
        {
            this.GetComponent<RectTransform>().anchoredPosition3D = HidePosition;
            wm.SwitchToHide();
            foreach (var item in GetCopper)
            {
                item.interactable = false;
            }
        }
    }
}
