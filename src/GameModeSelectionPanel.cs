/*
 * Menu panel that picks a difficulty and starts a Classic or Advanced game. Clicking a difficulty
 * button greys every button and label with one shared material, restores the clicked one to its
 * own colour and remembers its index. Classic and Advanced both set PvE, reset the level to 0 and
 * show an ad, differing only in the textSkill flag. LoadMission then loads the named mission, sets
 * its Difficulty from the remembered index and opens GameScene. Back returns to the main menu.
 */
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameModeSelectionPanel : Panel {
    public List<Image> buttonBackground;
    public List<Text> buttonText;
    public Shader blackNWhite;

    private int _lastClickedInd;
    private int _lastTextClicked;
    private Material bwMaterial;


    void OnEnable() {
        // Each time the panel is shown, the first button is reselected, so the difficulty falls
        // back to index 0, Easy.
        this.DifficultyButton_Click(this.buttonBackground[0]);
    }

    public void DifficultyButton_Click(Image sender) {
        // One grey material for the panel's life, made at the first click.
        if (bwMaterial == null)
            bwMaterial = new Material(blackNWhite);

        // This is the label under the clicked button; clearing its material below keeps it in
        // colour along with the button.
        var txt = sender.gameObject.transform.GetComponentInChildren<Text>();

        this.buttonBackground.ForEach(btn => { btn.material = bwMaterial; });
        this.buttonText.ForEach(text => { text.material = bwMaterial; });

        // A null material brings back the default, so only the chosen button and its label stay in
        // colour.
        sender.material = null;
        txt.material = null;

        this._lastClickedInd = buttonBackground.IndexOf(sender);
    }
    public void ClassicButton_Click() {
        Level.Type = GameType.PvE;
        Level.currLevel = 0;
        InGameLocalisation.textSkill = false;
        Appodeal.show(1);
        LoadMission("Classic");
    }
    public void AdvancedButton_Click() {
        Level.Type = GameType.PvE;
        Level.currLevel = 0;
        InGameLocalisation.textSkill = true;
        Appodeal.show(1);
        LoadMission("Advanced");
    }

    void LoadMission(string mission) {
        MissionFactory.Load(mission);

        // The index picks the name by list order, so buttonBackground must run easy to hard; for
        // example, the third button gives "Hard".
        var diff = new string[] { "Easy", "Normal", "Hard" };
        MissionFactory.Current.Difficulty = diff[this._lastClickedInd];

        SceneManager.LoadScene("GameScene");
    }

    public override void SetPrevious() {
          PanelHolder.Set(Panels.MainMenu);
    }
}
