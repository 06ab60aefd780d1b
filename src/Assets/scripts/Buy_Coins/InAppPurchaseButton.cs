/*
 * Base for buttons that buy one store item. Start finds the StoreInterface once and lets the
 * subclass fill purchaseID. Purchase checks both, logs an analytics event with the ID and hands
 * the ID to the store.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class InAppPurchaseButton : MonoBehaviour
{
    protected string purchaseID;
    /// <summary>
    /// Static, so every button shares the first lookup, and later buttons skip the tag search.
    /// </summary>
    protected static StoreInterface storeInterface;
    
    private void Start()
    {
        if (storeInterface == null)
        {
            GameObject storeInterfaceObject = GameObject.FindGameObjectWithTag("StoreInterface");
            
            if (storeInterfaceObject != null)
            {
                storeInterface = storeInterfaceObject.GetComponent<StoreInterface>();
            }
        }
        
        SetPurchaseID();
    }
    
    protected void Purchase()
    {
        if (storeInterface == null)
        {
            Debug.LogError("No store interface available.");
            return;
        }
        
        // Only an empty ID is rejected here; subclasses set it in SetPurchaseID, which Start
        // calls.
        if (purchaseID == string.Empty)
        {
            Debug.LogError("Purchase ID not set.");
            return;
        }

        
        if (FlurryAdapter.adapter != null)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("ID", purchaseID);
            FlurryAdapter.adapter.LogEvent("Clicked Purchase Coin", param);
        }
                
        storeInterface.PurchaseItem(purchaseID);
        
    }
    
    protected abstract void SetPurchaseID();
}
