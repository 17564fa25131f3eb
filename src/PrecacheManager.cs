using System;
using UnityEngine;

/// <summary>
/// Reads the campaign's saved stars at the menu's start: slot i holds what GameOverPanel saved under
/// key i (1 to 3 stars), and the first slot still 0 gets 4, the open mission with the big star.
/// </summary>
public class PrecacheManager : MonoBehaviour
{
    public static int[] levelPassedPrefs = new int[50];
    public static bool campaignMode;

    void Awake()
    {
        for (int i = 0; i < levelPassedPrefs.Length; i++)
        {
            levelPassedPrefs[i] = PlayerPrefs.GetInt(i.ToString());
        }

        int open = Array.IndexOf(levelPassedPrefs, 0);
        if (open >= 0)
            levelPassedPrefs[open] = 4;
    }
}
