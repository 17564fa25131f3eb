// Plain stand-in for the ad service's API: it shows no ads, it prints what the game shows and
// hides, and tells the registered banner listener when a banner is shown.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        /// <summary>The ad type that the game's scripts show and hide as their banner.</summary>
        private const int Banner = 16;

        private static IBannerAdListener _bannerListener;

        public static void show(int adTypes)
        {
            Debug.Log("Appodeal.show(" + adTypes + ")");
            if (adTypes == Banner && _bannerListener != null)
                _bannerListener.onBannerShown();
        }

        public static void hide(int adTypes)
        {
            Debug.Log("Appodeal.hide(" + adTypes + ")");
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            _bannerListener = listener;
        }
    }
}
