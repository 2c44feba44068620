// Stand-in for the phone's billing service (in-app purchases, restores, the store's product list): it answers unpaid; only a test's own call completes a purchase, and a restore finds nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    // One request the game made to the store: a purchase of ProductId, or a restore (ProductId null).
    public sealed class BillingRequest
    {
        public readonly bool IsRestore;
        public readonly string ProductId;
        internal readonly Action<string> OnPurchased;

        internal BillingRequest(bool isRestore, string productId, Action<string> onPurchased)
        {
            IsRestore = isRestore;
            ProductId = productId;
            OnPurchased = onPurchased;
        }

        public override string ToString()
        {
            return IsRestore ? "Restore" : "Purchase " + ProductId;
        }
    }

    public static class Billing
    {
        // Every request made since the app started, in order.
        public static readonly List<BillingRequest> Requests = new List<BillingRequest>();

        // The store's product list: entries are Dictionary<string, object> with "productID",
        // "productPrice" and optionally "productDescription". Empty: the list has not loaded.
        public static readonly List<object> Products = new List<object>();

        // The purchases not yet completed.
        static readonly List<BillingRequest> sPending = new List<BillingRequest>();

        static Billing()
        {
            Player.Resetting += () =>
            {
                Requests.Clear();
                Products.Clear();
                sPending.Clear();
            };
        }

        // The game asks to buy a product; it stays pending: nothing is paid.
        public static void Purchase(string productId, Action<string> onPurchased)
        {
            BillingRequest request = new BillingRequest(false, productId, onPurchased);
            Requests.Add(request);
            sPending.Add(request);
            Debug.Log("[Billing] purchase requested: " + productId + " (pending, unpaid)");
        }

        // The game asks to restore earlier purchases; nothing is found, so onRestored is never raised.
        public static void Restore(Action<string[]> onRestored)
        {
            Requests.Add(new BillingRequest(true, null, null));
            Debug.Log("[Billing] restore requested (pending, nothing found)");
        }

        public static bool IsPending(string productId)
        {
            return sPending.Exists(r => r.ProductId == productId);
        }

        // Test-only: the oldest pending purchase of productId completes. False if none is pending.
        public static bool CompletePurchase(string productId)
        {
            BillingRequest request = sPending.Find(r => r.ProductId == productId);
            if (request == null)
            {
                Debug.Log("[Billing] no pending purchase of " + productId);
                return false;
            }
            sPending.Remove(request);
            Debug.Log("[Billing] purchase completed: " + productId);
            request.OnPurchased(productId);
            return true;
        }
    }
}
