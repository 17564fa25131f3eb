/*
 * Declares the single game type PvE, and a panel whose two buttons set PvE and then open mission
 * choosing or mode choosing. Back returns to the main menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public enum GameType {
    PvE
}

public class GameTypeSelectionPanel : Panel {
    public void CampaignButton_Click() {
        Level.Type = GameType.PvE;
        PanelHolder.Set(Panels.MissionChoosing);
    }
    public void ClassicButton_Click() {
        Level.Type = GameType.PvE;
        PanelHolder.Set(Panels.GameModeChoosing);
    }
    public override void SetPrevious() {
        PanelHolder.Set(Panels.MainMenu);
    }
}
