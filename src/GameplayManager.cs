/*
 * Holds the current game status, and exposes the last GameplayManager to wake as Instance.
 */
using UnityEngine;

public enum GameStatus
{
    Playing,
    LevelFailed
}

public class GameplayManager : MonoBehaviour
{
    public static GameplayManager Instance;

    public GameStatus currentGameStatus;

    void Awake()
    {
        Instance = this;
    }
}
