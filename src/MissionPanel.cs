/*
 * Mission selection panel whose mission buttons carry the level number as child text. A click
 * parses that number and starts the level only if its levelPassedPrefs entry is non-zero. In that
 * case it shows the clock object, sets campaign mode, shows an ad and loads GameScene.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionPanel : Panel {

    public GameObject Clocks;

    public void Mission_Click(GameObject mission) {
        var text = mission.GetComponentInChildren<Text>().text;
        InGameLocalisation.textSkill = true;
        // int.Parse throws on a non-numeric label. The level is set before the check, so a locked
        // click still changes Level.currLevel.
        Level.currLevel = int.Parse(text);
            // A label of "4" checks entry 3, the slot GameOverPanel writes for level 4.
            if (PrecacheManager.levelPassedPrefs[Level.currLevel - 1] != 0) {
                Clocks.SetActive(true);
                MissionFactory.Load(int.Parse(text));
                Level.Type = GameType.PvE;
                PrecacheManager.campaignMode = true;
                Appodeal.show(1);
                SceneManager.LoadScene("GameScene");
            }
    }

    public override void SetPrevious() {
        PanelHolder.Set(Panels.MainMenu);
    }
}
