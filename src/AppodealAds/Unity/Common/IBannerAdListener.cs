/*
 * Callbacks for a banner ad's load, failed load, show and click.
 */
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }
}
