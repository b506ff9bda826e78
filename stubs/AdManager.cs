// Stand-in for the ad and analytics services: nothing is shown or sent; each call prints one line of
// what it did. An interstitial is shown only once it was requested, and only once.
using System;

public static class AdManager
{
    public static bool Islaunched;
    static bool interstitialReady;

    public static void InitializeAdsAnalytics() { Console.WriteLine("ads: ads and analytics started"); }

    public static void RequestBanner(bool show) { Console.WriteLine("ads: banner requested" + (show ? " and shown" : "")); }

    public static void ShowPHContent(string placement) { Console.WriteLine("ads: content shown for " + placement); }

    public static void RequestInterstitial()
    {
        interstitialReady = true;
        Console.WriteLine("ads: interstitial requested");
    }

    public static void ShowInterstitial()
    {
        Console.WriteLine(interstitialReady ? "ads: interstitial shown" : "ads: no interstitial ready");
        interstitialReady = false;
    }
}
