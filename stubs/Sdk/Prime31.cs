// Stand-in of the Prime31 Google Play (IAB) and Amazon in-app billing plugins (not their code): no store
// is reached. Each call writes one log line, and the store answers through the managers' events on the
// next frame, as its own dialog answers after the call has returned. It answers unpaid: a purchase fails
// and nothing is owned, unless a test itself sets Store.Pays; then a purchase succeeds, and the product
// is owned until consumed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class Store
    {
        public static bool Pays;
        internal static readonly List<string> owned = new List<string>();

        internal static void Reset()
        {
            Pays = false;
            owned.Clear();
            GoogleIABManager.Reset();
            AmazonIAPManager.Reset();
        }
    }

    public class GooglePurchase
    {
        public string productId;
        public override string ToString() => "GooglePurchase " + productId;
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public override string ToString() => "GoogleSkuInfo " + productId;
    }

    public class AmazonItem
    {
        public string sku;
        public override string ToString() => "AmazonItem " + sku;
    }

    public class AmazonReceipt
    {
        public string sku;
        public override string ToString() => "AmazonReceipt " + sku;
    }

    public static class Utils
    {
        public static void logObject(object obj) => Debug.Log(Host.Shown(obj));
    }

    public static class GoogleIABManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent, consumePurchaseFailedEvent;
        public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;

        internal static void Reset()
        {
            billingSupportedEvent = null;
            billingNotSupportedEvent = queryInventoryFailedEvent = purchaseFailedEvent = consumePurchaseFailedEvent = null;
            queryInventorySucceededEvent = null;
            purchaseCompleteAwaitingVerificationEvent = null;
            purchaseSucceededEvent = consumePurchaseSucceededEvent = null;
        }
    }

    public static class GoogleIAB
    {
        public static void init(string publicKey)
        {
            Host.Call("GoogleIAB.init", publicKey);
            // Ignoring the key, this always reports billing as supported, unlike the real plugin,
            // which reports billingNotSupportedEvent when setup fails.
            Host.Later(() => GoogleIABManager.billingSupportedEvent?.Invoke());
        }

        public static void queryInventory(string[] skus)
        {
            Host.Call("GoogleIAB.queryInventory", (object)skus);
            Host.Later(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(
                skus.Where(Store.owned.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
                skus.Select(s => new GoogleSkuInfo { productId = s }).ToList()));
        }

        public static void purchaseProduct(string sku)
        {
            Host.Call("GoogleIAB.purchaseProduct", sku);
            Host.Later(() =>
            {
                if (!Store.Pays) { GoogleIABManager.purchaseFailedEvent?.Invoke("payment declined"); return; }
                Store.owned.Add(sku);
                GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
            });
        }

        // The store consumes what is owned when the call is made.
        public static void consumeProduct(string sku)
        {
            Host.Call("GoogleIAB.consumeProduct", sku);
            var owned = Store.owned.Remove(sku);
            Host.Later(() =>
            {
                if (owned) GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
                else GoogleIABManager.consumePurchaseFailedEvent?.Invoke("item not owned");
            });
        }
    }

    public static class AmazonIAPManager
    {
        public static Action itemDataRequestFailedEvent, purchaseUpdatesRequestFailedEvent;
        public static Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
        public static Action<string> purchaseFailedEvent, onGetUserIdResponseEvent;
        public static Action<AmazonReceipt> purchaseSuccessfulEvent;
        public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
        public static Action<bool> onSdkAvailableEvent;

        internal static void Reset()
        {
            itemDataRequestFailedEvent = purchaseUpdatesRequestFailedEvent = null;
            itemDataRequestFinishedEvent = null;
            purchaseFailedEvent = onGetUserIdResponseEvent = null;
            purchaseSuccessfulEvent = null;
            purchaseUpdatesRequestSuccessfulEvent = null;
            onSdkAvailableEvent = null;
        }
    }

    public static class AmazonIAP
    {
        public static void initiateItemDataRequest(string[] skus)
        {
            Host.Call("AmazonIAP.initiateItemDataRequest", (object)skus);
            // Every sku asked for comes back as an available item with an empty unavailable list,
            // whatever its name.
            Host.Later(() => AmazonIAPManager.itemDataRequestFinishedEvent?.Invoke(
                new List<string>(), skus.Select(s => new AmazonItem { sku = s }).ToList()));
        }

        public static void initiatePurchaseRequest(string sku)
        {
            Host.Call("AmazonIAP.initiatePurchaseRequest", sku);
            Host.Later(() =>
            {
                if (!Store.Pays) { AmazonIAPManager.purchaseFailedEvent?.Invoke("FAILED"); return; }
                Store.owned.Add(sku);
                AmazonIAPManager.purchaseSuccessfulEvent?.Invoke(new AmazonReceipt { sku = sku });
            });
        }

        public static void initiatePurchaseUpdatesRequest()
        {
            Host.Call("AmazonIAP.initiatePurchaseUpdatesRequest");
            Host.Later(() => AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent?.Invoke(
                new List<string>(), Store.owned.Select(s => new AmazonReceipt { sku = s }).ToList()));
        }

        public static void Log(string message) => Host.Call("AmazonIAP.Log", message);
    }
}
