/*
 * Switches the visible menu panel through the static Set. Set hides the current panel, picks the
 * first panel in the scene instance's array whose Type matches, and shows it. Awake stores that
 * instance and shows the start panel, so Set needs an Awake to have run. Current is static and
 * stays shared across calls.
 */
using System.Linq;
using UnityEngine;

public enum Panels {
    None,
    MainMenu,
    GameModeChoosing,
    MissionChoosing,
    WaitingForOponent,
    MenuSettings,
    QPlaze,
    GameOver,
    Pause,
    Prepare
}

public class PanelHolder : MonoBehaviour {
    public Panel[] panels;
    public Panels onSceneStartPanel;

    /// <summary>
    /// Set reads panels through this, so it refers to the most recent holder to run Awake.
    /// </summary>
    private static PanelHolder Instance;

    public static Panel Current { get; private set; }

    void Awake() {
        Instance = this; 
        PanelHolder.Set(this.onSceneStartPanel);
    }

    public static void Set(Panels value) {
        if(PanelHolder.Current != null) {
            PanelHolder.Current.Hide();
        }

        // With no match, for example Panels.None when no panel has that tag, Current becomes null
        // and nothing is shown.
        PanelHolder.Current = Instance.panels
            .FirstOrDefault(p => p.Type.Equals(value));

        if (PanelHolder.Current != null) {
            PanelHolder.Current.Show();
        }
    }

    public void ShowPrevious() {
        PanelHolder.Current.SetPrevious();
    }
}
