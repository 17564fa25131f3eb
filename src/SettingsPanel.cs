using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : Panel {
   
    /// <summary>
    /// Back returns to the main menu.
    /// </summary>
    public override void SetPrevious() {
        PanelHolder.Set(Panels.MainMenu);
    }
}
