/*
 * Pause menu. Exit and restart clear the game flags and hand off to Level. Continue switches back
 * to the type of LastPanel.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PausePanel : Panel {
    public Panel LastPanel;

    public void ExtitBtn_Click() {
        InGameController.gameMode = false;
        InGameController.gameOverMode = false;
        // Unlike restart, exit also clears textSkill.
        InGameLocalisation.textSkill = false;
        Level.Exit();
    }

    public void RestartBtn_Click() {
        InGameController.gameMode = false;
        InGameController.gameOverMode = false;
        Level.Restart();
    }

    public void ContinueBtn_Click() {
        // A null LastPanel asks for Panels.None, so unless a panel is tagged None, Set only hides
        // this panel.
        Panels panelType = (LastPanel == null) 
            ? Panels.None
            : LastPanel.Type;
        PanelHolder.Set(panelType);
    }

    public override void SetPrevious() {
        throw new NotSupportedException();
    }
}
