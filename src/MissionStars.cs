/*
 * Shows a mission's completion state on its menu entry. The mission number comes from the first
 * child's text and indexes PrecacheManager.levelPassedPrefs. The stored value picks which cell
 * background is enabled and which stars look filled. The child order is fixed: 0 is the text, 1
 * the filled cell, 2 the half-filled cell, 3 the non-filled cell, and 4 the star group holding the
 * left, centre, right and big stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionStars : MonoBehaviour
{
    private Text currMission;
    private int missionNumberFArray;

    GameObject filledCell;
    GameObject halfFilledCell;
    GameObject nonFilledCell;

    GameObject stars;
    GameObject leftStar;
    GameObject centerStar;
    GameObject rightStar;
    GameObject bigStar;

    // Use this for initialization
    void Start()
    {
        PrecacheAll();
        showStars();
    }

    void PrecacheAll()
    {
        MissionNumberFArray();
        precacheCells();
        precacheStars();
    }

    void MissionNumberFArray()
    {
        currMission = gameObject.transform.GetChild(0).GetComponent<Text>();
        // Mission numbers start at 1, so text "3" reads index 2; non-numeric text throws
        // FormatException.
        missionNumberFArray = int.Parse(currMission.text) - 1;
    }

    void precacheCells()
    {
        filledCell = gameObject.transform.GetChild(1).gameObject;
        halfFilledCell = gameObject.transform.GetChild(2).gameObject;
        nonFilledCell =  gameObject.transform.GetChild(3).gameObject;
    }

    void precacheStars()
    {
        stars = gameObject.transform.GetChild(4).gameObject;
        leftStar = stars.transform.GetChild(0).gameObject;
        centerStar = stars.transform.GetChild(1).gameObject;
        rightStar = stars.transform.GetChild(2).gameObject;
        bigStar = stars.transform.GetChild(3).gameObject;
    }

    void showStars()
    {
        // 0 means not tried, 1 to 3 give that many small stars on a half-filled cell, and 4 shows
        // the big star on a filled cell; other values change nothing.
        switch (PrecacheManager.levelPassedPrefs[missionNumberFArray])
        {
            case 0:
                ActivateNotTryedStar();
                break;

            case 1:
                ActivateOneStar();
                break;

            case 2:
                ActivateTwoStars();
                break;

            case 3:
                ActivateThreeStars();
                break;

            case 4: 
                ActivateBigStar();
                break;

            default:
                break;
        }
    }

    void ActivateOneStar()
    {
        ActivateSmallStar(leftStar, true);
        ActivateSmallStar(centerStar, false);
        ActivateSmallStar(rightStar, false);
        halfFilledCell.SetActive(true);
    }

    void ActivateTwoStars()
    {
        ActivateSmallStar(leftStar, true);
        ActivateSmallStar(centerStar, true);
        ActivateSmallStar(rightStar, false);
        halfFilledCell.SetActive(true);
    }

    void ActivateThreeStars()
    {
        ActivateSmallStar(leftStar, true);
        ActivateSmallStar(centerStar, true);
        ActivateSmallStar(rightStar, true);
        halfFilledCell.SetActive(true);
    }

    void ActivateBigStar()
    {
        // The big-star case leaves the small stars untouched.
        bigStar.SetActive(true);
        filledCell.SetActive(true);
    }

    void ActivateNotTryedStar()
    {
        nonFilledCell.SetActive(true);
    }

    void ActivateSmallStar(GameObject star, bool state)
    {
        // Each small star has two children: the first is shown when earned, the second when not.
        star.transform.GetChild(0).gameObject.SetActive(state); 
        star.transform.GetChild(1).gameObject.SetActive(!state);
    }

    void ActivateCell(GameObject active, GameObject disabled, GameObject disabledTwo)
    {
        // Enables the first object and disables the other two.
        active.SetActive(true);
        disabled.SetActive(false);
        disabledTwo.SetActive(false);
    }
}
