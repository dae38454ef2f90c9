// Stand-in for the ads and rating service: each call says what it would show, and shows nothing.
using System;

public static class TsAdsManager
{
    public static void RateUs() { Console.WriteLine("ads: rate us"); }
    public static void ShowChartboost() { Console.WriteLine("ads: Chartboost interstitial"); }
    public static void InitializeAdmobInterstitial() { Console.WriteLine("ads: AdMob interstitial loaded"); }
    public static void ShowUnityAd() { Console.WriteLine("ads: Unity ad"); }
}
