/*
 * Reviving sets the shared game status back to Playing.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour
{
    public void Revive()
    {
        GameplayManager.Instance.currentGameStatus = GameStatus.Playing;
    }
}
