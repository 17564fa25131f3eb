using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

/// <summary>
/// The ad banner as the back key sees it: it appears when the ad service shows it, and closing
/// hides it.
/// </summary>
public class BannerAdvertisment : IAdvertisment, IBannerAdListener
{
    public event Action<IAdvertisment> Appeared;

    public void Close()
    {
        Appodeal.hide(InGameController.BannerAdType);
    }

    public void onBannerShown()
    {
        if (Appeared != null)
            Appeared(this);
    }

    public void onBannerLoaded() { }

    public void onBannerFailedToLoad() { }

    public void onBannerClicked() { }
}
