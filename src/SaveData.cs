/*
 * Player progress as one serializable object shared through Instance: coins, trophies, the
 * selected vehicle, per-vehicle VehiclesData entries and the names of completed challenges.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
    public static SaveData Instance;

    public int Coins;
    public int Trophies;
    public int SelectedVehicle;
    public List<VehiclesData> _vehiclesInfo = new List<VehiclesData>();
    public List<string> CompletedChallenges = new List<string>();
}

[System.Serializable]
public struct VehiclesData
{
    public int id;
    public bool isLocked;
    public VehicleUnlockType unlockType;
    public float price;
    public int remainingVideosToWatch;
}
