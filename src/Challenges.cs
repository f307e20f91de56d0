/*
 * Marks a challenge completed once the number of unlocked vehicles in SaveData reaches its
 * threshold, recording each name at most once in CompletedChallenges, then saves the progress.
 * Awake publishes the latest instance as Instance, so callers need the scene's Challenges object
 * to have woken first.
 */
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Challenge
{
    public string Name;
    [Tooltip("Number of unlocked vehicles that completes this challenge.")]
    public int UnlockedVehicles;
}

public class Challenges : MonoBehaviour
{
    public static Challenges Instance;

    public Challenge[] challenges;

    void Awake()
    {
        Instance = this;
    }

    public void CheckCompletedChallenges()
    {
        int unlocked = SaveData.Instance._vehiclesInfo.Count(vehicle => !vehicle.isLocked);
        foreach (Challenge challenge in challenges)
        {
            if (unlocked >= challenge.UnlockedVehicles && !SaveData.Instance.CompletedChallenges.Contains(challenge.Name))
            {
                SaveData.Instance.CompletedChallenges.Add(challenge.Name);
                Debug.Log("Challenge completed: " + challenge.Name);
            }
        }
        GSF_SaveLoad.SaveProgress();
    }
}
