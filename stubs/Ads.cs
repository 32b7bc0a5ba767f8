// Stand-in for the ad SDK (Heyzap and MoPub): no ad service is reached. One ad can be fetched at a
// time, and a shown ad is watched to its end; the display listener hears each step.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void ShowDebugLogs() { }
    }

    public static class HZIncentivizedAd
    {
        internal static Action<string, string> listener;
        public static void SetDisplayListener(Action<string, string> displayListener) => listener = displayListener;
        internal static void Tell(string adState) => listener?.Invoke(adState, "");
    }
}

public static class MoPubAds
{
    public static string _HeyZappVideoRewardId = "rewarded-video";
    static bool fetched;

    public static void initializeRewardVideo(string adUnitId) { }

    public static void requestRewardVideo(string adUnitId)
    {
        fetched = true;
        Heyzap.HZIncentivizedAd.Tell("available");
    }

    public static void showRewardVideo(string adUnitId)
    {
        if (!fetched)
        {
            Heyzap.HZIncentivizedAd.Tell("failed");
            return;
        }
        fetched = false;
        Heyzap.HZIncentivizedAd.Tell("show");
        Heyzap.HZIncentivizedAd.Tell("incentivized_result_complete");
        Heyzap.HZIncentivizedAd.Tell("hide");
    }
}
