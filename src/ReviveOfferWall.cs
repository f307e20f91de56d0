using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// Offers a revive video once a level has failed after at least half of it was completed.
/// </summary>
public class ReviveOfferWall : MonoBehaviour
{
    public LevelProgressTracker levelProgressTracker;
    public Image timerProgressBar;

    [Header("Offer Wall Settings"), Space]
    public bool EnabeOfferWall;


    [Header("UI Panels")]
    public GameObject OfferWall;

    [Header("Ad Sequence ID")]
    public int SequenceID;


    public float lifetimeOfOfferwall= 5f;
    public UnityEvent OnRewardedVideoComplete;
    /// <summary>
    /// Keeps Update from reopening the offer every frame once it is shown.
    /// </summary>
    bool rewardedVideoShown = false;

    private void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCompleted;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCompleted;
    }

    void Start()
    {
        ConsoliAds.Instance.LoadRewarded(SequenceID);

    }


    /// <summary>
    /// The bar drains from full to empty over lifetimeOfOfferwall seconds (5 by default). When it
    /// finishes unwatched, this object is deactivated, which also removes the ad callback in OnDisable.
    /// </summary>
    void StartLifetimer()
    {
        timerProgressBar.fillAmount = 1;
        timerProgressBar.DOFillAmount(0f, lifetimeOfOfferwall).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }


    void Update()
    {
        // Checked every frame. Until a video is available, each frame asks for another load.
        if(!rewardedVideoShown && levelProgressTracker.ProgressPercentage >= 50 && GameplayManager.Instance.currentGameStatus == GameStatus.LevelFailed)
        {
            CheckRewardedVideo();
        }
    }

    public void ShowRewardedVideo()
    {
        GSF_AdsManager.ShowRewardedVideo(SequenceID, "Rewarded Video");
        ConsoliAds.Instance.LoadRewarded(SequenceID);
    }

    void RewardedVideoCompleted()
    {
        // Only the revive added here last time is removed; the Inspector's listeners stay.
        OnRewardedVideoComplete.RemoveAllListeners();
        OnRewardedVideoComplete.AddListener(() =>
        {
            FindObjectOfType<PlayerCar>().Revive();
        });
        
        OnRewardedVideoComplete.Invoke();

        GSF_AdsManager.HideBanner();
        OfferWall.SetActive(false);
        // Stops the offer's timer, so it does not hide this object and with it a later offer.
        timerProgressBar.DOKill();

        rewardedVideoShown = false;

        // Loads the next video so a later revive has one ready.
        ConsoliAds.Instance.LoadRewarded(SequenceID);
    }
    
    void CheckRewardedVideo()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(SequenceID))
        {
            OfferWall.SetActive(true);
            rewardedVideoShown = true;
            StartLifetimer();
        }
        else
        {
            Debug.Log("Rewarded Video Not Available !");

            ConsoliAds.Instance.LoadRewarded(SequenceID);
        }
    }


    IEnumerator CheckRewardedVideoCoroutine()
    {
        yield return new WaitForSeconds(2);
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(SequenceID))
        {
            OfferWall.SetActive(true);
        }
        else
        {
            Debug.Log("Rewarded Video Not Available !");
        }
    }

}
