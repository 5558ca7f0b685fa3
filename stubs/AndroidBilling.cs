// Stand-in for the Android in-app billing plug-in (IABAndroid, IABAndroidManager,
// IABAndroidEventListener). Answers come on a later frame through IABAndroidManager's Update, as
// from the phone: billing is supported, every purchase fails (unpaid), a restore finds nothing.
// Only a test's own call to ApprovePurchaseForTest makes the next purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
    internal static Queue<Action> answers = new Queue<Action>();
    static int approved;

    public static void ApprovePurchaseForTest() { approved++; }

    public static void init(string publicKey) { Engine.Out.WriteLine("[billing] init"); }
    public static void startCheckBillingAvailableRequest() { answers.Enqueue(() => IABAndroidManager.Answer("billing", null)); }
    public static void stopBillingService() { answers.Clear(); }
    public static void purchaseProduct(string productId)
    {
        Engine.Out.WriteLine("[billing] purchase " + productId);
        bool paid = approved > 0;
        if (paid) approved--;
        answers.Enqueue(() => IABAndroidManager.Answer(paid ? "paid" : "unpaid", productId));
    }
    public static void restoreTransactions() { answers.Enqueue(() => IABAndroidManager.Answer("restore", null)); }
}

public class IABAndroidManager : MonoBehaviour
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<string> purchaseSucceededEvent, purchaseCancelledEvent, purchaseRefundedEvent, purchaseFailedEvent;
    public static event Action transactionsRestoredEvent;
    public static event Action<string> transactionRestoreFailedEvent;

    internal static void Answer(string kind, string productId)
    {
        if (kind == "billing" && billingSupportedEvent != null) billingSupportedEvent(true);
        if (kind == "paid" && purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
        if (kind == "unpaid" && purchaseFailedEvent != null) purchaseFailedEvent(productId);
        if (kind == "restore" && transactionsRestoredEvent != null) transactionsRestoredEvent();
    }

    void Update()
    {
        for (int n = IABAndroid.answers.Count; n > 0 && IABAndroid.answers.Count > 0; n--) IABAndroid.answers.Dequeue()();
    }
}

public class IABAndroidEventListener : MonoBehaviour { }
