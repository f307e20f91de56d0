/*
 * Holds one selectable player's Inspector-editable data: name, locked text, its object, three
 * stats limited to 0–100, a lock flag and a required level number.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using DG.Tweening;

[System.Serializable]
public class PlayerAttributes
{
    public string Name;
    [Multiline, Tooltip("Text to display when this Player is locked.")]
    public string Info;
    public GameObject PlayerObject;
    [Range(0, 100)]
    public int Speed;
    [Range(0, 100)]
    public int Handling;
    [Range(0, 100)]
    public int Acceleration;
    public bool Locked;
    [Tooltip("Enter Level Number which must be unlocked to get this Player.")]
    public int LevelRequired;
}
