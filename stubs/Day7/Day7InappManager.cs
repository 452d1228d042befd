// Stand-in for the Day7 in-app store: every purchase answers unpaid (cancelled). Only a test's
// own call may report a paid purchase.
using System;
using UnityEngine;

public class Day7InappManager : Singleton<Day7InappManager>
{
    public class Product
    {
        public string product_id;
        public int product_give_cash;
        public int product_bonus;
    }

    public static event Action<Product> PurchaseSucceedEvent;

    public void InappPurchase(string productId)
    {
        Debug.Log("Store: purchase of " + productId + " cancelled, nothing paid");
    }

    internal static void ReportPaidPurchase(Product product)
    {
        if (PurchaseSucceedEvent != null) PurchaseSucceedEvent(product);
    }
}
