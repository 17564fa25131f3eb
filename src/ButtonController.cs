/*
 * Watches the Escape key, which is Android's back button, every frame. If any tracked ad has
 * reported appearing, the key closes the most recent one; otherwise it raises BackButtonPressed.
 * Awake creates the ad stack before registering the banner with Appodeal, because each Appeared
 * callback pushes onto that stack.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using System;
using System.Collections.Generic;

public class ButtonController : MonoBehaviour
{
    #region Класс

    public event Action BackButtonPressed;

    /// <summary>
    /// Last appeared is closed first. An ad that appears twice is pushed twice and needs two
    /// presses to clear.
    /// </summary>
    private Stack<IAdvertisment> activeAds;

    #endregion //Класс

    #region События монобех

    private void Awake()
    {
        activeAds = new Stack<IAdvertisment>();
        SubscribeAds();
    }

    private void Update()
    {
        if (ButtonPressed())
        {
            if (NoActiveAds())
            {
                OnBackButtonPressed();
            }
            else
            {
                CloseTopmostAd();
            }
        }
    }

    #endregion //События монобех

    #region Методики

    private bool NoActiveAds() { return activeAds.Count == 0; }

    private void SubscribeAds()
    {
       // The banner is the one ad shown; the ad service tells it when it appears.
       var banner = new BannerAdvertisment();
       Appodeal.setBannerCallbacks(banner);
       IEnumerable<IAdvertisment> ads = new IAdvertisment[] { banner };

        foreach (IAdvertisment ad in ads)
        {
            // Each Appeared event pushes the sender, with no check for duplicates.
            ad.Appeared += (IAdvertisment sender) => activeAds.Push(sender);
        }
    }   

    private bool ButtonPressed() { return Input.GetKeyDown(KeyCode.Escape); }

    private void CloseTopmostAd()
    {
        // The ad is popped before Close runs, so it is no longer tracked even if Close fails.
        var ad = activeAds.Pop();
        ad.Close();
    }

    private void OnBackButtonPressed()
    {
        if (BackButtonPressed != null)
            BackButtonPressed();
    }

    #endregion //Методики
}
