// Stand-in for the ad services (banner, AdMob and Heyzap interstitials, Unity rewarded video):
// no ads here, each call prints what would show.
using System;

public static class AdsManager
{
    public static void ShowBanner() => Console.WriteLine("Ad: banner shown");

    public static void HideBanner() => Console.WriteLine("Ad: banner hidden");

    public static void ShowAdmobInterstitial() => Console.WriteLine("Ad: AdMob interstitial shown");

    public static void ShowHeyzapInterstitial() => Console.WriteLine("Ad: Heyzap interstitial shown");

    public static void ShowUnityAd() => Console.WriteLine("Ad: Unity rewarded video shown");
}
