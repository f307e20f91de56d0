/// <summary>
/// Forwards the showing of rewarded videos and the hiding of the banner to the shared ConsoliAds
/// instance.
/// </summary>
public static class GSF_AdsManager
{
    public static void ShowRewardedVideo(int sequenceID, string placement)
    {
        ConsoliAds.Instance.ShowRewarded(sequenceID);
    }

    public static void HideBanner()
    {
        ConsoliAds.Instance.HideBanner();
    }
}
