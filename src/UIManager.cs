/*
 * Scene-wide singleton that owns the HUD. It copies the coin and trophy balances from SaveData
 * into text fields and pops short animated indicators for driving events. It also shows signed
 * coin and trophy change amounts and triggers the unlock notice and the level-complete coin
 * particles. Callers reach it through Instance, which the first UIManager to run Awake claims.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Text coinsTxt;
    public Text trophiesTxt;
    public Animator coinsChangeIndicator;
    public Animator trophiesChangeIndicator;
    public Animator perfectDriftIndicator;
    public Animator closeDodgedIndicator;
    public Animator speedBumpIndicator;
    public Animator boostIndicator;

    public GameObject unlockCarNotif;

    public ParticleSystem levelCompleteCoinsEffect;

    public static UIManager Instance { get; private set; }

    /// <summary>
    /// A second UIManager only logs an error; it stays in the scene and Instance keeps pointing at
    /// the first one.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Debug.LogError("Another instance of UIManager is already present in the scene.");
    }

    public void UpdateCoins()
    {
        // Turning the text object off and on again makes anything on it that starts when enabled,
        // such as an animation, start over with each new value.
        coinsTxt.text = SaveData.Instance.Coins + string.Empty;
        coinsTxt.gameObject.SetActive(false);
        coinsTxt.gameObject.SetActive(true);
    }

    public void UpdateTrophies()
    {
        trophiesTxt.text = SaveData.Instance.Trophies + string.Empty;
        trophiesTxt.gameObject.SetActive(false);
        trophiesTxt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same steps as UpdateCoins followed by UpdateTrophies, done in one call.
    /// </summary>
    public void UpdateCoinsAndTrophies()
    {
        coinsTxt.text = SaveData.Instance.Coins + string.Empty;
        coinsTxt.gameObject.SetActive(false);
        coinsTxt.gameObject.SetActive(true);
        trophiesTxt.text = SaveData.Instance.Trophies + string.Empty;
        trophiesTxt.gameObject.SetActive(false);
        trophiesTxt.gameObject.SetActive(true);
    }

    public void ShowPerfectDriftIndicator()
    {
        // The object is activated first so its Animator can play the POP state.
        perfectDriftIndicator.gameObject.SetActive(true);
        perfectDriftIndicator.Play("POP");
    }

    public void ShowCloseDodgedIndicator()
    {
        closeDodgedIndicator.gameObject.SetActive(true);
        closeDodgedIndicator.Play("POP");
    }

    public void ShowSpeedBumpIndicator()
    {
        speedBumpIndicator.gameObject.SetActive(true);
        speedBumpIndicator.Play("POP");
    }

    public void ShowBoostIndicator()
    {
        boostIndicator.gameObject.SetActive(true);
        boostIndicator.Play("POP");
    }

    public void ShowCoinsChangeIndicator(int coinsChanged, bool added = true)
    {
        coinsChangeIndicator.gameObject.SetActive(true);
        coinsChangeIndicator.Play("SLIDE");

        // The amount label is the first Text found under the indicator's child named Child.
        Text txt = Helper.FindChild(coinsChangeIndicator.gameObject, "Child").GetComponentInChildren<Text>();

        // The sign comes from added, not from the value: ShowCoinsChangeIndicator(50, false) shows
        // -50 in red, and ShowCoinsChangeIndicator(50) shows +50 in yellow.
        if (added)
        {
            txt.text = "+" + coinsChanged;
            txt.color = Color.yellow;
        }
        else
        {
            txt.text = "-" + coinsChanged;
            txt.color = Color.red;
        }
    }

    public void ShowTrophiesChangeIndicator(int trophiesChanged, bool added = true)
    {
        trophiesChangeIndicator.gameObject.SetActive(true);
        trophiesChangeIndicator.Play("SLIDE");

        Text txt = Helper.FindChild(trophiesChangeIndicator.gameObject, "Child").GetComponentInChildren<Text>();

        // Same sign and colour rule as the coin indicator.
        if (added)
        {
            txt.text = "+" + trophiesChanged;
            txt.color = Color.yellow;
        }
        else
        {
            txt.text = "-" + trophiesChanged;
            txt.color = Color.red;
        }
    }

    public void ShowUnlockCarNotif()
    {
        unlockCarNotif.SetActive(true);
    }

    public void ShowLevelCompleteCoinsEffect()
    {
        // Stopping first makes the burst start over from the beginning even if the previous one is
        // still playing.
        levelCompleteCoinsEffect.Stop();
        levelCompleteCoinsEffect.Play();
    }
}
