// Plain stand-in for the ad service: it shows no ad and prints which one it would show.
// Its rewarded video counts as watched to the end and hands over the reward where the scripts read it.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    // The scripts only name this namespace; nothing in it is called.
    static class Advertisement { }
}

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void HideBanner() => MonoBehaviour.print("ad: banner hidden");
    public void mediumtopright() => MonoBehaviour.print("ad: medium banner, top right");
    public void ShowSmartBannerAtTop() => MonoBehaviour.print("ad: smart banner at top");
    public void ShowInterstitial() => MonoBehaviour.print("ad: interstitial");
    public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp() => MonoBehaviour.print("ad: pause ad");

    /// <summary>The menu's reward is 100 coins; in a level it is the 15 s of bonus time that gameplay reads.</summary>
    public void ShowRewardedUnityAppLovin()
    {
        MonoBehaviour.print("ad: rewarded video, watched to the end");
        if (mainmenu.coinsrewarded)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
            mainmenu.coinsrewarded = false;
        }
        else
        {
            PlayerPrefs.SetInt("rewardTime", 15);
        }
    }
}
