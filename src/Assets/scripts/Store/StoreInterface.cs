/*
 * Abstract base for store adapters, holding the product IDs they fill in and the reward logic they
 * share. Subclasses implement the lifecycle members and pass store product IDs to ProcessPurchase
 * or ProcessRefund. These compare the ID with the static IDs, change PlayerInfo.Instance and save
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class StoreInterface : MonoBehaviour
{
    /// <summary>
    /// Static, so one set is shared by all adapters, and whichever adapter writes last decides the
    /// values.
    /// </summary>
    public static string fiveHundredCoinsID = string.Empty;
    public static string fiveThousandCoinsID = string.Empty;
    public static string fifteenThousandCoinsID = string.Empty;
    public static string fiftyThousandCoinsID = string.Empty;
    public static string adBlockerID = string.Empty;

    public bool manuallyRestoreTransactions = true;

    /// <summary>
    /// When assigned, this receives the PurchaseSucceed and PurchaseFailed broadcasts from an
    /// adapter.
    /// </summary>
    public GameObject BuyScreen;
    public GameObject OptionsScreen;

	protected void ProcessPurchase(string id)
	{
        if (FlurryAdapter.adapter != null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("id", id);
            FlurryAdapter.adapter.LogEvent("Coins Purchased", parameters);
        }

        // The first match wins; for example, an ID equal to fiveHundredCoinsID adds 10000 coins,
        // and no later branch is checked.
        if (id == fiveHundredCoinsID)
        {
            PlayerInfo.Instance.CurrentCoins += 10000;
        }
        else if (id == fiveThousandCoinsID)
        {
            PlayerInfo.Instance.CurrentCoins += 70000;
        }
        else if (id == fifteenThousandCoinsID)
        {
            PlayerInfo.Instance.CurrentCoins += 200000;
        }
        else if (id == fiftyThousandCoinsID)
        {
            PlayerInfo.Instance.CurrentCoins += 600000;
        }
        else if (id == adBlockerID)
        {
            PlayerInfo.Instance.AdsLocked = 1;
            // Besides setting the saved flag, this tells the AdWhirl-tagged object to remove its
            // banner straight away.
            GameObject AdWhirlManagerObject = GameObject.FindWithTag("AdWhirl");
            AdWhirlManagerObject.BroadcastMessage("DestroyBanner");
        }
        else
        {
            Debug.LogError("Received receipt with unknown SKU.");
        }

        // The save runs even for an unknown SKU, after the error is logged.
        PlayerInfo.Instance.Save();
	}

    protected void ProcessRefund(string id)
    {
        // Only the ad blocker can be revoked; a refunded coin pack logs an error and the coins
        // stay.
        if(id == adBlockerID)
        {
            PlayerInfo.Instance.AdsLocked = 0;
        }
        else
        {
            Debug.LogError("Received receipt with unknown SKU.");
        }

        PlayerInfo.Instance.Save();
    }

	public abstract void StoreStartInitialization();
	
	public abstract bool IsReady();
	
	public abstract void PurchaseItem(string id);
	
	public abstract void RestoreTransactions();
	
	public abstract void StoreShutDown();
}
