using BayatGames.SaveGameFree;

public static class GSF_SaveLoad
{
    const string Identifier = "SaveData";

    public static void SaveProgress()
    {
        SaveGame.Save(Identifier, SaveData.Instance);
    }

    /// <summary>
    /// Keeps the SaveData already in memory when nothing was saved yet.
    /// </summary>
    public static void LoadProgress()
    {
        SaveData.Instance = SaveGame.Load(Identifier, SaveData.Instance);
    }
}
