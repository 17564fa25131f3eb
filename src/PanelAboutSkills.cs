/*
 * Skill help overlay. Awake caches its first child as the help panel and its second as the clocks,
 * in static fields that the static toggles use. It also localizes the skill labels. Closing the
 * help by button or Escape shows the pause button and, one second later, sets
 * InGameController.permissionCollider.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelAboutSkills : MonoBehaviour
{
    /// <summary>
    /// Static, so the most recently awakened panel owns these references.
    /// </summary>
    public static GameObject abSkills;
    public static GameObject clocks;
    public GameObject pauseBtn;

    //About Skills Localisation
    public Text Mines;
    public Text Torpedo;
    public Text FthxFth;
    public Text FxF;
    public Text Sonar;

    void Awake()
    {
        //About Skills
       abSkills = gameObject.transform.GetChild(0).gameObject;
       clocks = gameObject.transform.GetChild(1).gameObject;

       //Base Skills Localisation

       Mines.text = Localisation.GetString("Mines");
       Torpedo.text = Localisation.GetString("Torpedo");
       Sonar.text = Localisation.GetString("Sonar");
       FthxFth.text = Localisation.GetString("5x5");
       FxF.text = Localisation.GetString("4x4");
    }

    public void nextBtnClick()
    {
        abSkills.SetActive(false);
        pauseBtn.SetActive(true);
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // WaitForSeconds uses scaled time, so the delay stretches if the time scale is lowered.
        yield return new WaitForSeconds(1);
        InGameController.permissionCollider = true;
    }

    public static void turnClocksON()
    {
        clocks.SetActive(true);
    }

    public static void turnClocksOff()
    {
        clocks.SetActive(false);
    }

    /// <summary>
    /// GetKeyDown is polled once a frame, so a press is seen exactly once.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && abSkills.activeSelf)
            nextBtnClick();

        // Keeps the pause button hidden for as long as the help panel is open.
        if (abSkills.activeSelf)
            pauseBtn.SetActive(false);
    }
}
