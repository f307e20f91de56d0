using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

/// <summary>
/// Lets the player watch a rewarded video to unlock a vehicle and runs the stored callback when the
/// video completes.
/// </summary>
public class VehiclesOfferwall : MonoBehaviour
{
    [Header("Offer Wall Settings"), Space]
    public bool EnabeOfferWall;


    [Header("UI Eleents")]
    public GameObject OfferWall;
    public Button showVideoBtn;
    public Text infoTxt; 

    [Header("Ad Sequence ID")]
    public int SequenceID;

    public Action onVideoCompleteEvent;

	void OnEnable ()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCompleted;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCompleted;
    }

    // Use this for initialization
    void Start ()
    {
        ConsoliAds.Instance.LoadRewarded(SequenceID);

    }
	

    public void ShowRewardedVideo()
    {
        GSF_AdsManager.ShowRewardedVideo(SequenceID, "Rewarded Video");
        // Requests the next video right after asking for this one, so the button can be used again
        // later.
        ConsoliAds.Instance.LoadRewarded(SequenceID);
        
    }

    void RewardedVideoCompleted()
    {
        GSF_AdsManager.HideBanner();
        ShowOfferWall(false);

        ConsoliAds.Instance.LoadRewarded(SequenceID);

        // Stays null until CheckRewardedVideo receives a callback while a video is available, and is
        // cleared once it has run, so a later video rewards nothing it was not asked for.
        if (onVideoCompleteEvent != null)
        {
            onVideoCompleteEvent();
            onVideoCompleteEvent = null;
        }
    }

    public void CheckRewardedVideo(Action onVideoComplete = null)
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(SequenceID))
        {
            showVideoBtn.interactable = true;
            infoTxt.text = "Watch Ad to unlock this vehicle";
            // A null argument keeps a callback from an earlier call that has not run yet.
            if (onVideoComplete != null)
            {
                onVideoCompleteEvent = onVideoComplete;
            }
        }
        else
        {
            showVideoBtn.interactable = false;
            infoTxt.text = "No Video is available yet!";
            Debug.Log("Rewarded Video Not Available !");
        }
    }

    IEnumerator CheckRewardedVideoCoroutine()
    {
        yield return new WaitForSeconds(2);
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(SequenceID))
        {
            showVideoBtn.interactable = true;
        }
        else
        {
            showVideoBtn.interactable = false;
            infoTxt.text = "No Video is available yet!";
            Debug.Log("Rewarded Video Not Available !");
        }
    }

    public void ShowOfferWall(bool check)
    {
        OfferWall.SetActive(check);
    }
}
