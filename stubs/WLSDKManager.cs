// Stand-in for the WL ad SDK, which can't be had here: it shows no ad and only prints which one
// the game asked for.
using UnityEngine;

public class WLSDKManager
{
    public static readonly WLSDKManager Instance = new WLSDKManager();

    public void ShowNativeInterstitial()
    {
        Asked("native interstitial");
    }

    public void HideHelperBanner()
    {
        Asked("hide banner");
    }

    public void ShowHelperFullscreenAd()
    {
        Asked("fullscreen ad");
    }

    public void ShowHelperBannerView()
    {
        Asked("banner");
    }

    static void Asked(string ad)
    {
        MonoBehaviour.print("ad asked for: " + ad);
    }
}
