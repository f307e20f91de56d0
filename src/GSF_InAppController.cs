/*
 * Runs a store purchase for a product ID and calls the success action only when the store reports
 * it paid; a failed purchase is just logged.
 */
using System;
using UnityEngine;

public class GSF_InAppController
{
    public static GSF_InAppController Instance { get; } = new GSF_InAppController();

    public void BuyInAppProduct(string productId, Action onSuccess)
    {
        InAppStore.Purchase(productId, paid =>
        {
            if (paid)
                onSuccess();
            else
                Debug.Log("Purchase failed: " + productId);
        });
    }
}
