// Stand-in for the AppLovin ads SDK: an interstitial is only ready after PreloadInterstitial, and
// ShowInterstitial uses it up. No ad is fetched or shown.
using UnityEngine;

public static class AppLovin
{
    static bool preloaded;

    // How many interstitials were shown.
    public static int shownInterstitials;

    static AppLovin()
    {
        Host.resetting += () =>
        {
            preloaded = false;
            shownInterstitials = 0;
        };
    }

    public static bool HasPreloadedInterstitial() { return preloaded; }

    public static void PreloadInterstitial() { preloaded = true; }

    public static void ShowInterstitial()
    {
        if (preloaded) shownInterstitials++;
        preloaded = false;
    }
}
