/*
 * Passes a purchase to Store and turns the answer into a GameManager call: an unpaid result calls
 * Failed, and each paid product id picks its reward, with hint purchases first recorded in
 * PlayerPrefs and then passed to Buyhelp.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys a product from the store and hands the answer to GameManager.
/// </summary>
public class PurchaseManager
{
    private static PurchaseManager instance;

    public static PurchaseManager GetInstance()
    {
        if (instance == null)
        {
            instance = new PurchaseManager();
        }
        return instance;
    }

    public void Buyproduct(string productId)
    {
        Store.Purchase(productId, onResult);
    }

    void onResult(string productId, bool paid)
    {
        if (!paid)
        {
            GameManager.GetInstance().Failed();
        }
        else if (productId == "cube1_sample_ad")
        {
            GameManager.GetInstance().RestoreAds();
        }
        else if (productId == "cube1_sample_alltips")
        {
            PlayerPrefs.SetInt("allTip", 1);
            GameManager.GetInstance().Buyhelp();
        }
        else if (productId.StartsWith(GameManager.payTipName_head))
        {
            // The part of the id after the head becomes the key's suffix, so the head followed by
            // "7" saves Tips1_7 as 1.
            PlayerPrefs.SetInt("Tips1_" + productId.Substring(GameManager.payTipName_head.Length), 1);
            GameManager.GetInstance().Buyhelp();
        }
        else
        {
            // A paid id that matches none of the above only closes the waiting state.
            GameManager.GetInstance().closeWaiting();
        }
    }
}
