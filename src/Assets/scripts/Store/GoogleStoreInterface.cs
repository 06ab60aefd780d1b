/*
 * Connects the shared store base to the IABAndroid billing plugin. Awake creates a manager object
 * from the prefab storage and subscribes to every IABAndroidManager event. It then copies each
 * product's Google ID into the base class's static IDs, sets restoring and starts billing init.
 * When billing support is reported, ready becomes true and the pending restore runs; either
 * restore outcome clears restoring and shuts the service down, which clears ready again. Purchase
 * outcome callbacks message BuyScreen when it is assigned, and success and refund product IDs go
 * to the base class to grant or revoke.
 */
using UnityEngine;

public class GoogleStoreInterface : StoreInterface
{
    /// <summary>
    /// Handed to IABAndroid.init each time StoreStartInitialization runs.
    /// </summary>
    private const string PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// Set true only by billingSupportedEvent(true) and cleared by StoreShutDown or an unsupported
    /// report; it gates purchase, restore and the test calls.
    /// </summary>
    private bool ready = false;
    /// <summary>
    /// Set in Awake before init so that the first billing-supported report also runs a restore;
    /// cleared by either restore outcome so later supported reports do not restore again.
    /// </summary>
    private bool restoring = false;

    /// <summary>
    /// Instance made from storePF.googleIAPManager; OnDestroy destroys it.
    /// </summary>
    private GameObject manager = null;

    private void Awake()
    {
        ready = false;

        StorePrefabStorage storePF = this.gameObject.GetComponent<StorePrefabStorage>();
        // Returning here skips subscribing and init, so ready stays false and every public call
        // returns early.
        if (storePF == null)
        {
            Debug.LogError("Unable to find prefab storage.");
            return;
        }

        manager = (GameObject)GameObject.Instantiate(storePF.googleIAPManager);
        if (manager == null)
        {
            Debug.LogError("Unable to create store manager object.");
            return;
        }

        //Listens to all the events.  All event listeners MUST be removed before this object is disposed.
        IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
        IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
        IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
        IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
        IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;

        //Gets the IDs from the prefab
        StoreItemIDs itemIDStorage = this.gameObject.GetComponent<StoreItemIDs>();
        // By this point the events are already subscribed, but init is never called, so ready
        // stays false.
        if (itemIDStorage == null)
        {
            Debug.LogError("Unable to find item skus.");
            return;
        }

        // These are static and shared with every StoreInterface, and ProcessPurchase and
        // ProcessRefund compare incoming IDs against them.
        StoreInterface.fiveHundredCoinsID = itemIDStorage.coins500.googleID;
        StoreInterface.fiveThousandCoinsID = itemIDStorage.coins5000.googleID;
        StoreInterface.fifteenThousandCoinsID = itemIDStorage.coins15000.googleID;
        StoreInterface.fiftyThousandCoinsID = itemIDStorage.coins50000.googleID;
        StoreInterface.adBlockerID = itemIDStorage.adBlock.googleID;

        //Setup finished, now begin initialization
        restoring = true;
        // restoring must be set before init, because billingSupportedEvent reads it when the
        // plugin answers.
        StoreStartInitialization();
    }

    public override void StoreStartInitialization()
    {
        Debug.Log("start store initialization");
        IABAndroid.init(PUBLIC_KEY); //passes the app's public key down to the native plugin
    }

    public override bool IsReady()
    {
        return ready;
    }

    public override void PurchaseItem(string id)
    {
        // Calls made before billing support is reported are dropped, not queued.
        if (!IsReady())
            return;

        IABAndroid.purchaseProduct(id);
    }

    public override void RestoreTransactions()
    {
        if (!IsReady())
            return;

        IABAndroid.restoreTransactions();
    }

    public override void StoreShutDown()
    {
        // ready is cleared first, so calls that arrive after shutdown return early.
        ready = false;
        IABAndroid.stopBillingService(); //this makes sure we don't leave any service connections open
    }

    public void testPurchase()
    {
        if (!IsReady())
            return;

        IABAndroid.testPurchaseProduct();
    }

    public void testRefund()
    {
        if (!IsReady())
            return;

        IABAndroid.testRefundedProduct();
    }

    private void OnDestroy()
    {
        // The service is stopped before the handlers are removed, so callbacks caused by the
        // shutdown still reach this object.
        StoreShutDown();

        Object.Destroy(manager);

        //remove all event handlers
        IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
        IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
        IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
        IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
        IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
    }

    private void billingSupportedEvent(bool isSupported)
    {
        if (isSupported)
        {
            ready = true;

            // Only the first support report after Awake restores; RestoreTransactions succeeds
            // here because ready was set just above.
            if (restoring)
            {
                RestoreTransactions();
            }           
        }
        else
        {
            ready = false;
        }

        Debug.Log("billingSupportedEvent: " + isSupported);
    }

    private void purchaseSignatureVerifiedEvent(string signedData, string signature)
    {
        Debug.Log("purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature);
    }

    private void purchaseSucceededEvent(string productId)
    {
        Debug.Log("purchaseSucceededEvent: " + productId);
        // BuyScreen is notified before the purchase is granted and saved.
        if(BuyScreen != null)
        {
            BuyScreen.BroadcastMessage("PurchaseSucceed");
        }
        ProcessPurchase(productId);
    }

    private void purchaseCancelledEvent(string productId)
    {
        Debug.Log("purchaseCancelledEvent: " + productId);
        if(BuyScreen != null)
        {
            BuyScreen.BroadcastMessage("PurchaseFailed");
        }
    }

    private void purchaseRefundedEvent(string productId)
    {
        Debug.Log("purchaseRefundedEvent: " + productId);
        // No BuyScreen message on refund; ProcessRefund only revokes the ad blocker.
        ProcessRefund(productId);
    }

    private void purchaseFailedEvent(string productId)
    {
        Debug.Log("purchaseFailedEvent: " + productId);
        if(BuyScreen != null)
        {
            BuyScreen.BroadcastMessage("PurchaseFailed");
        }
    }

    private void transactionsRestoredEvent()
    {
        Debug.Log("transactionsRestoredEvent");

        //Restoring store transactions is no longer required for unity.
        restoring = false;
        // After this, ready is false, so purchases return early until another
        // billingSupportedEvent(true) arrives.
        StoreShutDown();
    }

    private void transactionRestoreFailedEvent(string error)
    {
        Debug.Log("transactionRestoreFailedEvent: " + error);

        //Restoring store transactions is no longer required for unity.
        restoring = false;
        // A failed restore ends the same way as a successful one: no retry, and the service is
        // stopped.
        StoreShutDown();
    }
}
