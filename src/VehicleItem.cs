using UnityEngine;

public enum VehicleUnlockType
{
    Coins,
    Trophies,
    RealCurrency,
    RewardedVideo
}

[System.Serializable]
public class VehicleItem
{
    public Sprite vehicleImage;
    public Sprite unlockBtnIcon;
    public bool isLocked;
    public VehicleUnlockType vehicleUnlockType;
    /// <summary>
    /// Coins, trophies, money or videos to watch, by vehicleUnlockType.
    /// </summary>
    public float price;
    public string inAppProductId;
}
