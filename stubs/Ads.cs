// Stand-ins for the ad packages (Unity Ads, Chartboost, Google Mobile Ads' demo script): no ad
// service, each prints what it would show.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        // No ad is ready unless a test sets this.
        public static bool ready;
        public static bool IsReady() => ready;
        public static void Show() => Console.WriteLine("Unity Ads: video ad shown");
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        private static bool cached;
        public static bool isInitialized() => true;
        public static bool hasInterstitial(CBLocation location) => cached;
        public static void cacheInterstitial(CBLocation location) => cached = true;

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine(cached ? "Chartboost: interstitial shown" : "Chartboost: no interstitial cached");
            cached = false;
        }
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial() => Console.WriteLine("Google Mobile Ads: interstitial shown");
}
