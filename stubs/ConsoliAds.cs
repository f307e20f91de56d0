// Stand-in for the ConsoliAds ad SDK (no network, no ads): a rewarded video is ready one second of game
// time after it was first asked for and plays through at once when shown; the banner is only a flag.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum BannerPosition
{
    BOTTOM_CENTER
}

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();

    public static event Action onRewardedVideoAdCompletedEvent;

    readonly Dictionary<int, float> askedAt = new Dictionary<int, float>();

    public bool BannerShown { get; private set; }

    public void LoadRewarded(int sequenceID) => askedAt.TryAdd(sequenceID, Time.time);

    public bool IsRewardedVideoAvailable(int sequenceID) => askedAt.TryGetValue(sequenceID, out float time) && Time.time >= time + 1f;

    public void ShowRewarded(int sequenceID)
    {
        if (IsRewardedVideoAvailable(sequenceID))
        {
            askedAt.Remove(sequenceID);
            onRewardedVideoAdCompletedEvent?.Invoke();
        }
    }

    public void ShowBanner(BannerPosition position) => BannerShown = true;

    public void HideBanner() => BannerShown = false;
}
