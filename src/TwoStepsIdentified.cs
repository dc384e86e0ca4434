/*
 * Yes/no confirmation window: a caller sets the static yes action and calls Show; onYes runs it
 * and hides, onNo only hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TwoStepsIdentified : MonoBehaviour {

    public Button isYes;
    public Button isNo;

    /// <summary>
    /// Not cleared after it runs, so it stays set until a caller replaces it.
    /// </summary>
    public static Action yes { get; set; }
    private static TwoStepsIdentified self;
    private MainScene.WindowManager wm;

    void Start() {
        self = this;
        wm = GetComponent<MainScene.WindowManager>();
    }

    public static void Show() {
        self.wm.SwitchToShow();
    }

    public void onYes() {
        if (yes != null) {
            yes();
            // The window stays open when no yes action is set.
            wm.SwitchToHide();
        }
    }
    public void onNo() {
        if (wm != null) {
            wm.SwitchToHide();
        }
    }
}
