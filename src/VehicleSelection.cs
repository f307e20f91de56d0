/*
 * Builds the vehicle picker, with one UI item for each entry in vehicleItems. Lock flags are
 * restored from SaveData by position and written back when the save is short. Start must spawn the
 * items before UpdateUI and BindListeners, because both reach VehicleItemsUI by the same index as
 * vehicleItems. Each unlock route clears the lock, charges coins or trophies where those pay,
 * rebuilds the save list, redraws the items and asks Challenges to recheck. Selecting a vehicle
 * stores its index, saves, and hands over to the main menu's play flow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    /// <summary>
    /// Configured vehicles; their order is the index used for UI items, save entries and button
    /// callbacks.
    /// </summary>
    public VehicleItem[] vehicleItems;
    public GameObject vehicleItemPrefab;
    public RectTransform itemsContainer;
    public Text coinsText;

    public VehiclesOfferwall vehiclesOfferwall;

    private UnityEngine.UI.Extensions.VerticalScrollSnap scrollView;

    private List<GameObject> VehicleItemsUI = new List<GameObject>();
    /// <summary>
    /// The banner is hidden while the picker is active and shown again at the bottom centre when it
    /// closes.
    /// </summary>
    private void OnEnable()
    {
        ConsoliAds.Instance.HideBanner();
    }
    private void OnDisable()
    {
        ConsoliAds.Instance.ShowBanner(BannerPosition.BOTTOM_CENTER);
    }
    // Start is called before the first frame update
    void Start()
    {
        SpawnItems();

        //Local save data setup
        LoadLocalSaveData();
        // A shorter save, e.g. after a vehicle was added, keeps the locks it already holds and is
        // filled up to every vehicle.
        if (SaveData.Instance._vehiclesInfo.Count < vehicleItems.Length)
            UpdateLocalSaveData();
        //Local save data setup

        UpdateUI();

        BindListeners();
    }

    private void SpawnItems()
    {
        for (int i = 0; i < vehicleItems.Length; i++)
        {
            // Each item is parented under itemsContainer, then reset to zero anchored position and
            // unit scale.
            GameObject item = Instantiate(vehicleItemPrefab);

            item.transform.SetParent(itemsContainer);
            item.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            item.transform.localScale = Vector3.one;
            VehicleItemsUI.Add(item);
        }
    }

    public void UpdateUI()
    {
        for (int i = 0; i < vehicleItems.Length; i++)
        {
            VehicleItemsUI[i].transform.Find("DisplayImage").GetComponent<Image>().sprite = vehicleItems[i].vehicleImage;
            Transform unlockBtn = Helper.FindChild(VehicleItemsUI[i], "UnlockBtn").transform;
            Transform selectBtn = Helper.FindChild(VehicleItemsUI[i], "SelectBtn").transform;

            // Unlocked vehicles show only the select button; locked ones show only the unlock
            // button with its icon and price.
            if (!vehicleItems[i].isLocked)
            {
                unlockBtn.gameObject.SetActive(false);
                selectBtn.gameObject.SetActive(true);
            }
            else
            {
                unlockBtn.gameObject.SetActive(true);
                selectBtn.gameObject.SetActive(false);

                //Setting image
                unlockBtn.Find("Icon").GetComponent<Image>().sprite = vehicleItems[i].unlockBtnIcon;

                // Coin and video prices are shown as whole numbers by truncation (2.9 shows 2);
                // trophy and real-money prices are rounded to two decimals (1.234 shows 1.23).
                if (vehicleItems[i].vehicleUnlockType == VehicleUnlockType.Coins || vehicleItems[i].vehicleUnlockType == VehicleUnlockType.RewardedVideo)
                    unlockBtn.GetComponentInChildren<Text>().text = ((int)vehicleItems[i].price) + "";
                else
                    unlockBtn.GetComponentInChildren<Text>().text = System.Math.Round(vehicleItems[i].price, 2) + "";
                
            }
        }
        coinsText.text = SaveData.Instance.Coins + string.Empty;

    }

    public void BindListeners()
    {
        for (int i = 0; i < vehicleItems.Length; i++)
        {
            Button unlockBtn = Helper.FindChild(VehicleItemsUI[i], "UnlockBtn").GetComponent<Button>();

            //if we don't access variables locally so that they cannot be changed while the program is running, listener method will access the last stored variable value
            int ind = i;

            // The unlock types are tested separately, but a vehicle has one type, so each unlock
            // button gets at most one listener.
            if (vehicleItems[i].vehicleUnlockType == VehicleUnlockType.Coins)
            {
                unlockBtn.onClick.AddListener(() =>
                {
                    Debug.Log("ind = " + ind);
                    UnlockWithCoins(ind);
                });
            }

            if (vehicleItems[i].vehicleUnlockType == VehicleUnlockType.Trophies)
            {
                unlockBtn.onClick.AddListener(() =>
                {
                    Debug.Log("ind = " + ind);
                    UnlockWithTrophies(ind);
                });
            }

            else if (vehicleItems[i].vehicleUnlockType == VehicleUnlockType.RealCurrency)
            {
                unlockBtn.onClick.AddListener(() =>
                {
                    Debug.Log("ind = " + ind);

                    UnlockWithRealCurrency(ind);
                });
            }

            else if (vehicleItems[i].vehicleUnlockType == VehicleUnlockType.RewardedVideo)
            {
                unlockBtn.onClick.AddListener(() =>
                {
                    Debug.Log("ind = " + ind);

                    UnlockWithRewardedVideo(ind);
                });
            }

            // Every item's select button gets a listener, though UpdateUI shows it only once the
            // vehicle is unlocked.
            Button selectBtn = Helper.FindChild(VehicleItemsUI[i], "SelectBtn").GetComponent<Button>();
            selectBtn.onClick.AddListener(() =>
            {
                SelectVehicle(ind);
            });
        }
    }

    private void LoadLocalSaveData()
    {
        int i = 0;
        // Save entries are matched to vehicles by list position, not by their id field.
        foreach(var vehicleSaveData in SaveData.Instance._vehiclesInfo)
        {
            vehicleItems[i].isLocked = vehicleSaveData.isLocked;

            i++;
        }
    }

    private void UpdateLocalSaveData()
    {
        // The list is cleared and rebuilt from vehicleItems, so each entry's id equals its index
        // and it carries the current lock, type and price.
        SaveData.Instance._vehiclesInfo.Clear();
        VehiclesData d;
        for (int i = 0; i < vehicleItems.Length; i++)
        {
            d.id = i;
            
            d.isLocked = vehicleItems[i].isLocked;

            d.unlockType = vehicleItems[i].vehicleUnlockType;

            d.price = vehicleItems[i].price;

            // For video unlocks the price is the video count, truncated: a price of 3 stores 3
            // remaining videos.
            if (vehicleItems[i].vehicleUnlockType == VehicleUnlockType.RewardedVideo)
                d.remainingVideosToWatch = (int)vehicleItems[i].price;
            else
                d.remainingVideosToWatch = 0;

            SaveData.Instance._vehiclesInfo.Add(d);
        }

        GSF_SaveLoad.SaveProgress();

        Debug.Log("Updated save data");
    }

    public void SelectVehicle(int index)
    {
        Debug.Log("Selected Vehicle = " + index);
        // The selection is saved before the picker hides itself and PlayBtn is called on the first
        // GSF_MainMenu found in the scene.
        SaveData.Instance.SelectedVehicle = index;
        GSF_SaveLoad.SaveProgress();
        gameObject.SetActive(false);
        FindObjectOfType<GSF_MainMenu>().PlayBtn();
    }

    public void UnlockWithCoins(int index)
    {
        if (vehicleItems[index].isLocked)
        {
            // The balance is compared with the truncated price, and with too few coins nothing
            // changes. Example: 500 coins and a price of 300 leave 200 coins and an unlocked
            // vehicle.
            if (SaveData.Instance.Coins >= (int)vehicleItems[index].price)
            {
                // The deduction is made before UpdateLocalSaveData, so its SaveProgress call runs
                // after both the coin change and the unlock.
                SaveData.Instance.Coins -= (int)vehicleItems[index].price;
                vehicleItems[index].isLocked = false;
                UpdateLocalSaveData();
                UpdateUI();
                Challenges.Instance.CheckCompletedChallenges();
            }
        }
        else
        {
            Debug.Log("Already unlocked!");
        }
    }

    public void UnlockWithTrophies(int index)
    {
        if (vehicleItems[index].isLocked)
        {
            // Same flow as UnlockWithCoins, paid from Trophies.
            if (SaveData.Instance.Trophies >= (int)vehicleItems[index].price)
            {
                SaveData.Instance.Trophies -= (int)vehicleItems[index].price;
                vehicleItems[index].isLocked = false;
                UpdateLocalSaveData();
                UpdateUI();
                Challenges.Instance.CheckCompletedChallenges();
            }
        }
        else
        {
            Debug.Log("Already unlocked!");
        }
    }

    public void UnlockWithRealCurrency(int index)
    {
        if (vehicleItems[index].isLocked)
        {
            // The vehicle is unlocked only inside the callback handed to BuyInAppProduct, not when
            // the purchase starts.
            GSF_InAppController.Instance.BuyInAppProduct(vehicleItems[index].inAppProductId,
                () => {
                    vehicleItems[index].isLocked = false;
               
                    UpdateLocalSaveData();
                    UpdateUI();
                    Challenges.Instance.CheckCompletedChallenges();
                });
        }
        else
        {
            Debug.Log("Already unlocked!");
        }
    }

    public void UnlockWithRewardedVideo(int index)
    {
        vehiclesOfferwall.ShowOfferWall(true);
        // Each callback lowers the price by one video; with a price of 3, the third callback
        // brings it to 0 and unlocks the vehicle. Saving and redrawing happen only at that point,
        // so the counts before it are held in vehicleItems alone.
        vehiclesOfferwall.CheckRewardedVideo(() => {
            vehicleItems[index].price--;
            if ((int)vehicleItems[index].price <= 0)
            {
                vehicleItems[index].isLocked = false;
                UpdateLocalSaveData();
                UpdateUI();
                Challenges.Instance.CheckCompletedChallenges();
            }
        });
    }
}
