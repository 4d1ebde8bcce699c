// Stand-in for the native ad network SDK (banner, interstitial and rewarded ads): no ad is ever filled.
using UnityEngine;

public class AdsPlugin
{
    /// <summary>
    /// Shows an ad of the given AdType value; returns whether one is shown. Never filled here, so
    /// nothing is shown and no ad callback follows.
    /// </summary>
    public virtual bool ShowAd(int adType)
    {
        return false;
    }

    public virtual bool IsRewardReady()
    {
        return false;
    }

    /// <summary>
    /// The cross-promotion shown in place of a rewarded ad that is not ready; logged only.
    /// </summary>
    public virtual void ShowCross()
    {
        Debug.Log("[AdsPlugin] ShowCross");
    }
}
