/*
 * Each test gets a fresh temporary save folder and resets the session flag, the ConsoliAds
 * instance and the store's answer. It then drives the game through Program's commands and deletes
 * the folder afterwards. Play feeds lines to Program.Run, and the helpers read state back. Saved
 * reloads the JSON file instead of the SaveData in memory, so a check on it proves the value
 * reached disk. Texts lists the text of every shown object with a given name, in order of
 * creation.
 */
using System;
using System.IO;
using System.Linq;
using BayatGames.SaveGameFree;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game as a user does, through the example's scenes; one class, since the engine's state is shared.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own empty folder.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        Application.persistentDataPath = folder;
        // Cleared so the splash treats the run as a new session and loads the save; the tests
        // clear it again themselves before a restart that must reload.
        GameManager.Instance.Initialized = false;
        // A new instance drops any video requests and banner state left by an earlier test.
        ConsoliAds.Instance = new ConsoliAds();
        InAppStore.Paid = false;
    }

    public void Dispose() => Directory.Delete(folder, true);

    static void Play(params string[] lines) => Program.Run(new StringReader(string.Join("\n", lines)));

    static VehicleItem[] Vehicles => Object.FindObjectOfType<VehicleSelection>().vehicleItems;

    /// <summary>
    /// Uses a null default, so this is null if nothing was saved yet.
    /// </summary>
    static SaveData Saved => SaveGame.Load<SaveData>("SaveData", null);

    /// <summary>
    /// Every shown object of that name must carry a Text; otherwise GetComponent gives null and
    /// reading .text throws.
    /// </summary>
    static string[] Texts(string name) => Engine.Objects.Where(go => go.activeInHierarchy && go.name == name).Select(go => go.GetComponent<Text>().text).ToArray();

    [Fact]
    public void SplashLoadsTheSaveOncePerSessionThenOpensTheMainMenu()
    {
        SaveData.Instance = null;
        // A save holding only Coins; the other fields keep their defaults when loaded.
        File.WriteAllText(Path.Combine(folder, "SaveData.json"), "{\"Coins\":800}");
        // Set to 0 so the assertion below shows that starting the splash restores a time scale of
        // 1.
        Time.timeScale = 0f;
        Program.Start();
        Assert.Equal(800, SaveData.Instance.Coins);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // That makes 1.6 s of game time (one frame in Start plus 15), under the splash's 2 s; one
        // more second passes it.
        Play("wait 1.5");
        Assert.Null(Object.FindObjectOfType<VehicleSelection>());
        Play("wait 1");
        Assert.NotNull(Object.FindObjectOfType<VehicleSelection>());

        SaveData.Instance.Coins = 900;
        // Initialized is still set, so the restart keeps the 900 in memory instead of reloading
        // 800 from disk.
        Program.Start();
        Assert.Equal(900, SaveData.Instance.Coins);
    }

    [Fact]
    public void VehicleScreenSavesOneEntryPerVehicleShowsPricesAndRestoresLocks()
    {
        ConsoliAds.Instance.ShowBanner(BannerPosition.BOTTOM_CENTER);
        Program.Start();
        Play("wait 3");
        // Five vehicles give five saved entries; only the video vehicle has videos left, its price
        // of 3.
        Assert.Equal(new[] { 0, 0, 0, 0, 3 }, Saved._vehiclesInfo.Select(vehicle => vehicle.remainingVideosToWatch));
        // One price for each locked vehicle, in vehicle order; unlocked vehicle 0 shows none, and
        // the price of 1.999 reads as 2.
        Assert.Equal(new[] { "500", "10", "2", "3" }, Texts("Price"));
        Assert.Equal(new[] { "0" }, Texts("Coins"));
        Assert.False(ConsoliAds.Instance.BannerShown);

        SaveData.Instance.Coins = 500;
        // UnlockBtn 0 belongs to vehicle 1, as vehicle 0's unlock button is not among the shown
        // interactable ones.
        Play("click UnlockBtn 0");
        // Restarting as a new session reloads the save, and the locks must be rebuilt from it.
        GameManager.Instance.Initialized = false;
        Program.Start();
        Play("wait 3");
        Assert.False(Vehicles[1].isLocked);
        Assert.Equal(new[] { "10", "2", "3" }, Texts("Price"));

        // Even with an entry gone from the save, a restart must keep vehicle 1 unlocked in it.
        SaveData.Instance._vehiclesInfo.RemoveAt(4);
        GSF_SaveLoad.SaveProgress();
        GameManager.Instance.Initialized = false;
        Program.Start();
        Play("wait 3");
        Assert.False(Saved._vehiclesInfo[1].isLocked);
    }

    [Fact]
    public void SelectingSavesTheChoiceAndStartsGameplay()
    {
        Program.Start();
        Play("wait 3");
        // Set to another value so the check shows that the click wrote 0, the first vehicle.
        SaveData.Instance.SelectedVehicle = 4;
        Play("click SelectBtn 0");
        Assert.Equal(0, Saved.SelectedVehicle);
        Assert.NotNull(Object.FindObjectOfType<GameplayManager>());
        Assert.True(ConsoliAds.Instance.BannerShown);
    }

    [Fact]
    public void CoinsUnlockOnlyWhenEnoughAndCompleteTheChallengeOnce()
    {
        Program.Start();
        // With 0 coins, the 500-coin vehicle stays locked.
        Play("wait 3", "click UnlockBtn 0");
        Assert.True(Vehicles[1].isLocked);

        SaveData.Instance.Coins = 800;
        // 800 − 500 leaves 300, which must be saved and shown.
        Play("click UnlockBtn 0");
        Assert.False(Vehicles[1].isLocked);
        Assert.Equal(300, Saved.Coins);
        Assert.False(Saved._vehiclesInfo[1].isLocked);
        Assert.Equal(new[] { "300" }, Texts("Coins"));
        // Vehicles 0 and 1 make two unlocked, meeting "Two vehicles"; a further check must not add
        // the name a second time.
        Challenges.Instance.CheckCompletedChallenges();
        Assert.Equal(new[] { "Two vehicles" }, Saved.CompletedChallenges);
    }

    [Fact]
    public void TrophiesUnlockAndAreCharged()
    {
        Program.Start();
        Play("wait 3");
        // 15 trophies against a price of 10 leaves 5.
        SaveData.Instance.Trophies = 15;
        Play("click UnlockBtn 1");
        Assert.False(Saved._vehiclesInfo[2].isLocked);
        Assert.Equal(5, Saved.Trophies);
    }

    [Fact]
    public void PurchaseUnlocksOnlyWhenPaid()
    {
        Program.Start();
        // Paid is false, so the purchase fails and vehicle 3 stays locked.
        Play("wait 3", "click UnlockBtn 2");
        Assert.True(Vehicles[3].isLocked);

        InAppStore.Paid = true;
        Play("click UnlockBtn 2");
        Assert.False(Saved._vehiclesInfo[3].isLocked);
    }

    [Fact]
    public void EachWatchedVideoCountsAndTheLastUnlocks()
    {
        Program.Start();
        // No video is ready yet, so the watch button is disabled and the info text says so.
        Play("wait 2.5", "click UnlockBtn 3");
        Assert.False(Object.FindObjectOfType<VehiclesOfferwall>().showVideoBtn.interactable);
        Assert.Equal(new[] { "No Video is available yet!" }, Texts("Info"));

        // Each wait 1 lets a video become ready; two watches bring the count from 3 to 1 with the
        // vehicle still locked.
        Play("wait 1", "click UnlockBtn 3", "click WatchBtn", "wait 1", "click UnlockBtn 3", "click WatchBtn");
        Assert.Equal(1f, Vehicles[4].price);
        Assert.True(Vehicles[4].isLocked);
        // The third watch takes the count to 0 and unlocks the vehicle.
        Play("wait 1", "click UnlockBtn 3", "click WatchBtn");
        Assert.False(Saved._vehiclesInfo[4].isLocked);
        Play("wait 1");
        // A further completed video must not take the count below 0.
        ConsoliAds.Instance.ShowRewarded(0);
        Assert.Equal(0f, Vehicles[4].price);
    }

    [Fact]
    public void ReviveOfferShowsPastHalfwayAndRevivesOrTimesOut()
    {
        Program.Start();
        // A crash at 30 percent, under halfway, must not offer a revive.
        Play("wait 3", "click SelectBtn 0", "wait 1.5", "crash 30", "wait 0.5");
        ReviveOfferWall revive = Object.FindObjectOfType<ReviveOfferWall>();
        Assert.False(revive.OfferWall.activeSelf);
        // At 60 percent the offer shows; after 2.5 s its timer bar is about half, and 2.6 s later
        // the whole revive object is hidden.
        Play("crash 60", "wait 2.5");
        Assert.True(revive.OfferWall.activeInHierarchy);
        Assert.InRange(revive.timerProgressBar.fillAmount, 0.4f, 0.6f);
        Play("wait 2.6");
        Assert.False(revive.gameObject.activeSelf);

        Program.Start();
        Play("wait 3", "click SelectBtn 0", "wait 1.5", "crash 60", "click WatchBtn");
        revive = Object.FindObjectOfType<ReviveOfferWall>();
        // The watched video revives: the status is back to Playing, and the offer and the banner
        // are hidden.
        Assert.Equal(GameStatus.Playing, GameplayManager.Instance.currentGameStatus);
        Assert.False(revive.OfferWall.activeSelf);
        Assert.False(ConsoliAds.Instance.BannerShown);
        // After 5.5 s, a second crash past halfway offers the revive again.
        Play("wait 5.5", "crash 60");
        Assert.True(revive.OfferWall.activeInHierarchy);
    }

    [Fact]
    public void HudShowsCountersIndicatorsAndKeepsOneInstance()
    {
        Program.Start();
        Play("wait 3", "click SelectBtn 0");
        // Reloading Gameplay builds a new HUD, which must be the one UIManager.Instance holds.
        SceneManager.LoadScene("Gameplay");
        Play("wait 0.1");
        UIManager hud = Object.FindObjectOfType<UIManager>();
        Assert.Same(hud, UIManager.Instance);
        // A HUD added later must not replace Instance.
        new GameObject("SecondHUD").AddComponent<UIManager>();
        Assert.Same(hud, UIManager.Instance);

        SaveData.Instance.Coins = 120;
        SaveData.Instance.Trophies = 7;
        hud.UpdateCoinsAndTrophies();
        Assert.Equal(new[] { "120", "7" }, new[] { hud.coinsTxt.text, hud.trophiesTxt.text });
        hud.ShowCoinsChangeIndicator(50);
        hud.ShowTrophiesChangeIndicator(20, false);
        Text coinsChange = hud.coinsChangeIndicator.GetComponentInChildren<Text>();
        Text trophiesChange = hud.trophiesChangeIndicator.GetComponentInChildren<Text>();
        // Gains read +N in yellow, losses -N in red.
        Assert.Equal(("+50", Color.yellow, "-20", Color.red), (coinsChange.text, coinsChange.color, trophiesChange.text, trophiesChange.color));
        hud.ShowBoostIndicator();
        Assert.True(hud.boostIndicator.gameObject.activeSelf);
        // Showing an indicator activates it and plays its POP state.
        Assert.Equal("POP", hud.boostIndicator.playedState);
    }

    [Fact]
    public void StatusAboveZeroIsSuccess()
    {
        // Success is 1 and Failure is -1, so only a status above zero counts as success.
        Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Success));
        Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Failure));
    }
}
