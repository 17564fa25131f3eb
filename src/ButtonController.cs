using UnityEngine;
using System;
using System.Collections.Generic;

public class ButtonController : MonoBehaviour
{
    #region Класс

    public event Action BackButtonPressed;

    private Stack<IAdvertisment> activeAds;

    #endregion //Класс

    #region События монобех

    private void Awake()
    {
        activeAds = new Stack<IAdvertisment>();
        SubscribeAds();
    }

    /// <summary>
    /// Back handling: when ads are open, the newest ad is closed instead of the back event being
    /// raised. Ads close in LIFO order.
    /// </summary>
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
       // The ad source is null here, so the foreach that follows throws when Awake calls this
       // method.
       IEnumerable<IAdvertisment> ads = null;

        foreach (IAdvertisment ad in ads)
        {
            // Each ad pushes itself onto the stack when it appears, so the top of the stack is the
            // most recent ad.
            ad.Appeared += (IAdvertisment sender) => activeAds.Push(sender);
        }
    }   

    private bool ButtonPressed() { return true; }

    private void CloseTopmostAd()
    {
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
