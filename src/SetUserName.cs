/*
 * Opens the user-name window and copies the name typed into its child InputField to
 * StartCommand.UserName.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUserName : MonoBehaviour {

    private static InputField inf;
    private static SetUserName self;
    private static MainScene.WindowManager wm;
    void Awake() {
        self = this;
        wm = self.GetComponent<MainScene.WindowManager>();
    }

    void Start() {
        // Found in Start, after Awake, so UpdateUsetName works only once Start has run.
        inf = this.GetComponentInChildren<InputField>();
    }

    public static void Show() {
        wm.SwitchToShow();
    }

    public void UpdateUsetName() {
        MainScene.StartCommand.UserName = inf.text;
    }
}
