/*
 * Declares two serializable store entries: VirtualItem has an integer Price and an AmountToGive,
 * while CurrencyItem keeps Price as a string and has no amount.
 */
using UnityEngine;
using BayatGames.SaveGameFree;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using DanielLochner.Assets.SimpleScrollSnap;

[System.Serializable]
public class VirtualItem
{
    public string Name;
    public string ItemKey;
    public int Price;
    public int AmountToGive;
    public Sprite Icon;
    public Button ItemButton;
}

[System.Serializable]
public class CurrencyItem
{
    public string Name;
    public string ItemKey;
    public string Price;
    public Sprite Icon;
    public Button ItemButton;
}
