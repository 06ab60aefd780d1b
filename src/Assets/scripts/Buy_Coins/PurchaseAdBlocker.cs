/*
 * Store button for the ad blocker product: SetPurchaseID gives the InAppPurchaseButton base its
 * product ID, and a click calls Purchase.
 */
using UnityEngine;

public class PurchaseAdBlocker : InAppPurchaseButton
{
    protected override void SetPurchaseID()
    {
        purchaseID = StoreInterface.adBlockerID;
    }
    
    void OnClick()
    {
        GameObject storeObj = GameObject.FindGameObjectWithTag("StoreInterface");
        StoreInterface store = storeObj.GetComponent<StoreInterface>();
        
        // A click while the store is not ready is dropped, and no flag or collision state changes.
        if (!store.IsReady())
        {
            return;
        }
        
        transform.parent.GetComponent<BuyCoins>().isPurchasing = true;
        transform.parent.BroadcastMessage("TurnOffCollision");
        Purchase();
    }
}
