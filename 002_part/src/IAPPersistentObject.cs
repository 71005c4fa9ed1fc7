/*
 * Persistent purchase handler for two stores, picked by the "appstore" PlayerPrefs string: Google
 * billing starts in Start, while the Amazon item request is delayed 5 seconds. Both stores' event
 * handlers are subscribed in OnEnable and removed in OnDisable whatever the store. Purchases,
 * restores and inventory results all end in DoPurchaseSuccessfulImplementation, which records the
 * purchase, removes banners and credits cash. Purchase, consume and restore requests go out
 * through the TryTo methods.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class IAPPersistentObject : MonoBehaviour {

	public string googleBase64Key = string.Empty;
	public string[] googleIABProductIDs;
	public string[] iTunesProductIDs;
	public string[] amazonProductIDs;
    /// <summary>
    /// Set by the billing support events; not read elsewhere in this class.
    /// </summary>
    bool billingIsSupported = false;

	// Use this for initialization
	void Start () {
		
		
		//Make persistent
        DontDestroyOnLoad(gameObject);
		
		
		
		if(PlayerPrefs.GetString("appstore") == "google")
		{
			GoogleIAB.init( googleBase64Key );
		}
		else if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			// The existing note asks for a delay of at least 5 seconds before the SKU request.
			Invoke("GetListOfSKUsFromAmazonServer", 5f);  //needs to be at least 5 secs
		}
		
	}
	
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		
		
        AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent_amazon;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
        AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
		
	}


	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
		
		// Remove all event handlers
        AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent_amazon;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
        AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
		
	}

	
	
	/// <summary>
	/// Takes a raw product ID; on Google it issues the purchase and the consume back to back in the
	/// same call.
	/// </summary>
	void TryToConsumeProduct(string productIDIN)
	{	
	
		Debug.Log("############" + productIDIN.ToString());
	
		if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			AmazonIAP.initiatePurchaseRequest(productIDIN);
		}
		else if(PlayerPrefs.GetString("appstore") == "google")
		{
			GoogleIAB.purchaseProduct(productIDIN);
			GoogleIAB.consumeProduct(productIDIN);
		}
	}
	
	/// <summary>
	/// Index selects from the array of the current store; an index outside that array throws
	/// IndexOutOfRangeException.
	/// </summary>
	void TryToPurchaseProduct(int productIndexIN)
	{
		if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			AmazonIAP.initiatePurchaseRequest(amazonProductIDs[productIndexIN]);
		}
		else if(PlayerPrefs.GetString("appstore") == "google")
		{
			GoogleIAB.purchaseProduct(googleIABProductIDs[productIndexIN]);
		}
	}
	
	/// <summary>
	/// Restores through the store's own query: Amazon purchase updates, or a Google inventory query
	/// whose result reaches queryInventorySucceededEvent.
	/// </summary>
	void TryToRestorePurchases()
	{
		Debug.Log("TryToRestorePurchases() called");
		
		if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			AmazonIAP.initiatePurchaseUpdatesRequest();
		}
		else if(PlayerPrefs.GetString("appstore") == "google")
		{
			GoogleIAB.queryInventory( googleIABProductIDs );
		}
	}
	
	
	
	
	
	
	void billingSupportedEvent()
	{
		Debug.Log("######################### billingSupportedEvent");
		billingIsSupported = true;
		
		// Support confirmed, so ask for owned items at once; this restores earlier purchases at
		// startup.
		GoogleIAB.queryInventory( googleIABProductIDs );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log("######################## billingNotSupportedEvent: " + error);
		billingIsSupported = false;
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "################# queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Utils.logObject( purchases );
		Utils.logObject( skus );
		
		// Only purchases of the first configured Google product are re-applied.
		foreach (var purchase in purchases)
			if(purchase.productId == googleIABProductIDs[0])
				DoPurchaseSuccessfulImplementation(purchase.productId);
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("########################## purchaseSucceededEvent: " + purchase );
		DoPurchaseSuccessfulImplementation(purchase.productId);
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log("purchaseFailedEvent: " + error );
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase );
		// A successful consume also runs the purchase handler, adding the product's cash.
		DoPurchaseSuccessfulImplementation(purchase.productId);
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log("consumePurchaseFailedEvent: " + error );
	}
	
	
	
	
	
	void GetListOfSKUsFromAmazonServer()
	{
        AmazonIAP.initiateItemDataRequest(amazonProductIDs);
		
	}
	
		
	void itemDataRequestFailedEvent()
	{
		Debug.Log("############# itemDataRequestFailedEvent() called");
		
        AmazonIAP.Log("itemDataRequestFailedEvent");
    }
	
    void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
        Debug.Log("############# itemDataRequestFinishedEvent() called");
        AmazonIAP.Log("itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count);
    }
	
	
	void purchaseFailedEvent_amazon(string reason)
	{
		AmazonIAP.Log("purchaseFailedEvent: " + reason);
		
		DoThingsWhenIAPUnsuccessfulOrCancelled();
	}
	
    /// <summary>
    /// Amazon purchase path: the receipt's sku is the product ID credited below.
    /// </summary>
    void purchaseSuccessfulEvent(AmazonReceipt receipt)
	{
        AmazonIAP.Log("purchaseSuccessfulEvent: " + receipt);
		DoPurchaseSuccessfulImplementation(receipt.sku);
    }
	
    void purchaseUpdatesRequestFailedEvent()
	{
        AmazonIAP.Log("purchaseUpdatesRequestFailedEvent");
    }
	
    void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
	{
        AmazonIAP.Log("purchaseUpdatesRequestSuccessfulEvent. revoked skus: " + revokedSkus.Count);
        foreach (var receipt in receipts)
        {
            AmazonIAP.Log(receipt.ToString());
            // As on Google, only the first configured Amazon product is restored from receipts.
            if(receipt.sku == amazonProductIDs[0])
                DoPurchaseSuccessfulImplementation(receipt.sku);
        }
    }
	
    void onSdkAvailableEvent(bool isTestMode)
	{
        AmazonIAP.Log("################### onSdkAvailableEvent. isTestMode: " + isTestMode);
    }
	
    void onGetUserIdResponseEvent(string userId)
	{
        AmazonIAP.Log("onGetUserIdResponseEvent: " + userId);
    }
	
	
	/// <summary>
	/// Any product ID marks the player as a buyer, which AmazonAdsPersistentObject checks to skip
	/// ads, and hides both banner types. Cash is added only for the four known IDs; others add
	/// none. Example: "50000wrongwaydodge" with totalCash 1200 leaves 51200.
	/// </summary>
	void DoPurchaseSuccessfulImplementation(string productIDIN)
	{
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);
		
		
		EasyAmazonAdsManager.HideBanner();
	    AdMobAndroid.destroyBanner ();
		

		if(productIDIN == "5000wrongwaydodge")
		{
			PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 5000);
		}
		else if(productIDIN == "50000wrongwaydodge")
		{
			PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 50000);
		}
		else if(productIDIN == "500000wrongwaydodge")
		{
			PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 500000);
		}
		else if(productIDIN == "5000000wrongwaydodge")
		{
			PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 5000000);
		}

	
	
	}

	void DoThingsWhenIAPUnsuccessfulOrCancelled()
	{
	}
	
	
	
	
	
	
	
	
}
