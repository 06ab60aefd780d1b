// Stand-in for Prime31's Google Play In-App Billing plug-in for Android (IABAndroid, IABAndroidManager), written for
// this project from the game's calls; not Prime31's code. Billing is supported, but every purchase ends unpaid
// (cancelled) and a restore finds nothing; only a test's own call raises a success or a refund.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
    // The stand-in's record, not Prime31 API: for tests and the host to read.
    public static bool billingServiceRunning;
    public static int restoreRequests;

    // Google's test SKUs, asked for by testPurchaseProduct / testRefundedProduct.
    public const string TestPurchasedSku = "android.test.purchased";
    public const string TestRefundedSku = "android.test.refunded";

    public static void init(string publicKey)
    {
        billingServiceRunning = true;
        Debug.Log("IAB: billing service started");
        IABAndroidManager.Raise(() => IABAndroidManager.RaiseBillingSupported(true));
    }

    public static void purchaseProduct(string sku)
    {
        Debug.Log("IAB: purchase " + sku + " (ends unpaid)");
        IABAndroidManager.Raise(() => IABAndroidManager.RaisePurchaseCancelled(sku));
    }

    public static void restoreTransactions()
    {
        restoreRequests++;
        Debug.Log("IAB: restore transactions (none)");
        IABAndroidManager.Raise(IABAndroidManager.RaiseTransactionsRestored);
    }

    public static void stopBillingService()
    {
        billingServiceRunning = false;
        Debug.Log("IAB: billing service stopped");
    }

    public static void testPurchaseProduct() { purchaseProduct(TestPurchasedSku); }

    public static void testRefundedProduct() { purchaseProduct(TestRefundedSku); }
}

public class IABAndroidManager : MonoBehaviour
{
    public static event Action<bool> billingSupportedEvent;
#pragma warning disable 0067 // never raised by this stand-in: no signed purchase, no failure the store reports, no failed restore
    public static event Action<string, string> purchaseSignatureVerifiedEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<string> transactionRestoreFailedEvent;
#pragma warning restore 0067
    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseCancelledEvent;
    public static event Action<string> purchaseRefundedEvent;
    public static event Action transactionsRestoredEvent;

    // For tests only, not Prime31 API: raise a success or a refund at once, as Google Play would.
    public static void RaisePurchaseSucceeded(string sku)
    {
        Debug.Log("IAB: purchase succeeded " + sku);
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(sku);
    }

    public static void RaisePurchaseRefunded(string sku)
    {
        Debug.Log("IAB: purchase refunded " + sku);
        if (purchaseRefundedEvent != null) purchaseRefundedEvent(sku);
    }

    internal static void RaiseBillingSupported(bool supported) { if (billingSupportedEvent != null) billingSupportedEvent(supported); }
    internal static void RaisePurchaseCancelled(string sku) { if (purchaseCancelledEvent != null) purchaseCancelledEvent(sku); }
    internal static void RaiseTransactionsRestored() { if (transactionsRestoredEvent != null) transactionsRestoredEvent(); }

    // The plug-in's answers arrive through the manager object on a later frame, as the device's do. With no live
    // manager (the game makes one from a prefab; live = started, enabled and active, so a prefab asset never counts)
    // they are raised at once; answers still waiting when the last manager goes are lost, as the device's messages
    // to a destroyed object are.
    static readonly List<IABAndroidManager> live = new List<IABAndroidManager>();
    static readonly List<Action> pending = new List<Action>();

    internal static void Raise(Action answer)
    {
        foreach (IABAndroidManager m in live)
        {
            if ((UnityEngine.Object)m != null && m.enabled && m.gameObject.active)
            {
                pending.Add(answer);
                return;
            }
        }
        answer();
    }

    void Start()
    {
        if (!live.Exists(m => ReferenceEquals(m, this))) live.Add(this);
    }

    void OnDestroy()
    {
        live.RemoveAll(m => ReferenceEquals(m, this));
        if (live.Count == 0) pending.Clear();
    }

    void Update()
    {
        Flush();
    }

    // Answers raised while flushing wait for the next frame.
    static void Flush()
    {
        if (pending.Count == 0) return;
        Action[] now = pending.ToArray();
        pending.Clear();
        foreach (Action a in now) a();
    }
}
