/*
 * Result screen shown after a game, driven by static game state. Start shows an ad and branches on
 * PvEManager._winner: "bot" is a loss, and any other value is a win. Both branches vibrate and
 * play a sound if those toggles are on, then set gameMode off and gameOverMode on. A win also
 * saves the best star count and lights the star rows. The buttons clear both flags before they go
 * to the next level, exit or restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class GameOverPanel : Panel {
    public GameObject nextLevelBtn;
    public GameObject restartBtn;
    public List<GameObject> FillLines = new List<GameObject>();
    public List<GameObject> FillStars = new List<GameObject>();
    public GameObject _win;
    public GameObject _lose;

    // Use this for initialization
    IEnumerator Start() {
        Appodeal.show(1);
        if (PvEManager._winner == "bot") {
            if (Vibration._vibroOnOff == true) {
                Vibration.Vibrate(100);
            }
            _lose.SetActive(true);
            if (SoundScript._voiceOnOff == true) {
                ButtonClickedSound.loseSound.Play();
            }
            // A loss hides every star line and star.
            foreach (GameObject lines in FillLines) {
                lines.SetActive(false);
            }
            foreach (GameObject stars in FillStars) {
                stars.SetActive(false);
            }
            InGameController.gameMode = false;
            InGameController.gameOverMode = true;
        }

        else {
            _win.SetActive(true);
            if (Vibration._vibroOnOff == true) {
                Vibration.Vibrate(100);
            }
            if (SoundScript._voiceOnOff == true) {
                ButtonClickedSound.winSound.Play();
            }

            // The prefs key and array slot are the level minus one. For example, level 3 with 2
            // stars writes key "2" = 2. Quick games (level 0), zero stars and a count below the one
            // already saved save nothing.
            if (PvEManager.stars > PlayerPrefs.GetInt((Level.currLevel - 1).ToString()) && Level.currLevel > 0) {
                PlayerPrefs.SetInt((Level.currLevel - 1).ToString(), PvEManager.stars);
                // This keeps the in-memory array equal to the saved value, which MissionPanel
                // checks to unlock levels.
                PrecacheManager.levelPassedPrefs[Level.currLevel - 1] = PvEManager.stars;
            }

            // With 1 to 3 stars, that many lines and stars light from index 0; for example, 2
            // lights slots 0 and 1 and hides slot 2. Any other count leaves them as they are. Both
            // lists need at least three entries.
            if (PvEManager.stars == 1) {
                FillLines[0].SetActive(true);
                FillStars[0].SetActive(true);

                FillLines[1].SetActive(false);
                FillStars[1].SetActive(false);

                FillLines[2].SetActive(false);
                FillStars[2].SetActive(false);
            }
            else if (PvEManager.stars == 2) {
                FillLines[0].SetActive(true);
                FillStars[0].SetActive(true);

                FillLines[1].SetActive(true);
                FillStars[1].SetActive(true);

                FillLines[2].SetActive(false);
                FillStars[2].SetActive(false);
            }
            else if (PvEManager.stars == 3) {
                FillLines[0].SetActive(true);
                FillStars[0].SetActive(true);

                FillLines[1].SetActive(true);
                FillStars[1].SetActive(true);

                FillLines[2].SetActive(true);
                FillStars[2].SetActive(true);
            }

            InGameController.gameMode = false;
            InGameController.gameOverMode = true;
        }
        // A win at level 0 or level 50 offers no next level. The restart button takes the hidden
        // next button's place. This needs _winner to be exactly "player".
        if (Level.currLevel == 0 && PvEManager._winner == "player") {
            nextLevelBtn.SetActive(false);
            restartBtn.transform.position = nextLevelBtn.transform.position;
        } else if (Level.currLevel == 50 && PvEManager._winner == "player") {
            nextLevelBtn.SetActive(false);
            restartBtn.transform.position = nextLevelBtn.transform.position;
        }
        yield return null;
    }

    public void NextLvlBtn_Click() {
        InGameController.gameMode = false;
        InGameController.gameOverMode = false;
        // The level counter moves first, so the mission loaded is the one after the level just
        // played.
        Level.currLevel++;
        MissionFactory.Load(Level.currLevel);
        Level.Type = GameType.PvE;
        SceneManager.LoadScene("GameScene");
    }

    public void ExtitBtn_Click() {
        InGameController.gameMode = false;
        InGameController.gameOverMode = false;
        // Exit also resets the level and star count, so the next game starts from zero.
        Level.currLevel = 0;
        PvEManager.stars = 0;
        Level.Exit();
    }

    public void RestartBtn_Click() {
        InGameController.gameMode = false;
        InGameController.gameOverMode = false;
        Level.Restart();
    }

    public override void SetPrevious() {
        // This panel has no back target, so calling it throws.
        throw new NotSupportedException();
    }
}
