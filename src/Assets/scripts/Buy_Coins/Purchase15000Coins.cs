/*
 * Store button for one coin product: SetPurchaseID gives the InAppPurchaseButton base its product
 * ID, and a click calls Purchase.
 */
using UnityEngine;

public class Purchase15000Coins : InAppPurchaseButton
{
    protected override void SetPurchaseID()
    {
        purchaseID = StoreInterface.fifteenThousandCoinsID;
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
