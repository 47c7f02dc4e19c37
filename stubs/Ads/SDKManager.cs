// Stand-in for the ads SDK plug-in, plain: no ad network; a reward ad is ready only when a test makes it so.
using UnityEngine;

public class SDKManager
{
    static SDKManager _instance;
    bool rewardAdReady;
    public int interstitialRequests;

    public static SDKManager Instance()
    {
        return _instance ?? (_instance = new SDKManager());
    }

    public bool IsRewardAdReady()
    {
        return rewardAdReady;
    }

    // For tests: makes a reward ad ready (or not).
    public void SetRewardAdReady(bool ready)
    {
        rewardAdReady = ready;
    }

    // A ready ad "plays" at once and rewards the component; without one nothing happens.
    public void WatchRewardAd(SDKComponent component)
    {
        if (!rewardAdReady)
        {
            return;
        }
        rewardAdReady = false;
        Debug.Log("SDK: reward ad watched");
        component.OnRewardAdCompleted();
    }

    public void ShowInterstitial()
    {
        interstitialRequests++;
        Debug.Log("SDK: interstitial ad requested (none shown)");
    }
}
