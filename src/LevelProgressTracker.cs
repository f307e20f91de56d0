using UnityEngine;

public class LevelProgressTracker : MonoBehaviour
{
    public Transform player;
    public Transform finishLine;

    /// <summary>
    /// How much of the way along z from the player's starting point to the finish line is covered.
    /// </summary>
    public float ProgressPercentage { get; private set; }

    float startZ;

    void Start()
    {
        startZ = player.position.z;
    }

    void Update()
    {
        ProgressPercentage = (player.position.z - startZ) / (finishLine.position.z - startZ) * 100f;
    }
}
