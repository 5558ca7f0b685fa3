// Stand-in for the Hami billing plug-in (HamiAppsManager, Transaction, Product): the service is
// unreachable here, so SetPurchase completes with no transactions.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Transaction
{
    public string mProductIdentifier, mReceipt;
    public int mQuantity;
}

public class Product { }

public class HamiAppsManager : MonoBehaviour
{
    public static event Action<List<Transaction>> OnPurchaseComplete, OnRestoreProductComplete;
    public static event Action<List<Product>> OnGetproductsComplete;

    public static void SetPurchase(string productId, int quantity)
    {
        if (OnPurchaseComplete != null) OnPurchaseComplete(new List<Transaction>());
    }
}
