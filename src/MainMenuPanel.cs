/*
 * Main menu panel that keeps the app running in the background and opens mode choosing, settings
 * or missions, or quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPanel : Panel {
    void Awake() {
        // With this set, the app keeps updating while it is unfocused.
        Application.runInBackground = true;
    }

    public void FastGameButton_Click() {
        PanelHolder.Set(Panels.GameModeChoosing);
    }


    public void SettingsButton_Click() {
        PanelHolder.Set(Panels.MenuSettings);
    }
    public void CampaginButton_Click() {
        PanelHolder.Set(Panels.MissionChoosing);
        Debug.Log("i'm working");

    }

    public void ExitGameButton_Click() {
        // In the Unity editor this call is ignored, so it only quits a built player.
        Application.Quit();
    }
    public override void SetPrevious() {
        PanelHolder.Current.SetPrevious();
    }
}
