/*
 * Shows the reset-level window with three reward numbers held in static properties, which the
 * caller must set before calling Show. Use forwards the player's choice to the UseReset action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MainScene;

public class ResetLevelUI : MonoBehaviour {
	
    public Text ShowLevelReward;
    public Text ShowPartnersReward;
    public Text ShowCheckpointReward;
    public static int LevelReward {get; set;}
    public static int PartnersReward {get; set;}
    public static int CheckpointReward {get; set;}
    public static Action UseReset {get; set;}
    private static ResetLevelUI self;
    private static WindowManager wm;

    void Awake() {
        self = this;
        // Awake stores the instance and window manager that the static Show later relies on.
        wm = GetComponent<WindowManager>();
    }

    public static void Show() {
        self.ShowLevelReward.text = LevelReward.ToString();
        self.ShowPartnersReward.text = PartnersReward.ToString();
        self.ShowCheckpointReward.text = CheckpointReward.ToString();
        wm.SwitchToShow();
    }

    public void Use() {
        if (UseReset != null) {
            // Does nothing when no UseReset action has been assigned.
            UseReset();
        }
    }

}
