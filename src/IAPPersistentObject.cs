/*
 * Runs in-app purchases for Google Play and Amazon through Prime31 plugins, with the store chosen
 * by the PlayerPrefs "appstore" value. Start either initializes Google billing or schedules an
 * Amazon item-data request. OnEnable and OnDisable add and remove handlers on both stores' static
 * events. A purchase starts in TryToConsumeProduct, and the store success events route into
 * DoPurchaseSuccessfulImplementation, which records the purchase, removes banners and adds cash.
 * Most other handlers only log.
 */
using System;
using UnityEngine;
using Prime31;
using System.Collections.Generic;

public class IAPPersistentObject : MonoBehaviour
{

	/// <summary>
	/// Passed to GoogleIAB.init in Start when the store is Google.
	/// </summary>
	public string googleBase64Key = string.Empty;
	
	/// <summary>
	/// Sent to queryInventory once Google reports that billing is supported.
	/// </summary>
	public string[] googleIABProductIDs;
	public string[] iTunesProductIDs;
	/// <summary>
	/// Sent to Amazon's item-data request five seconds after Start.
	/// </summary>
	public string[] amazonProductIDs;
	
	/// <summary>
	/// Written by the two Google billing-support handlers.
	/// </summary>
	private bool billingIsSupported;
	
	void Start(){
		// Because the object survives scene loads, the handlers added in OnEnable stay subscribed
		// between scenes.
		DontDestroyOnLoad (gameObject);
	
		if(PlayerPrefs.GetString("appstore") == "google"){
			GoogleIAB.init( googleBase64Key );
		} else if(PlayerPrefs.GetString("appstore") == "amazon"){
			// Deferred five seconds through Invoke by method name, so the name string must match
			// GetListOfSKUsFromAmazonServer.
			Invoke("GetListOfSKUsFromAmazonServer", 5);
		}
		
	}

	#region GoogleIAB

	/// <summary>
	/// Handlers are static-event subscriptions, and OnDisable removes the same set. Both lists must
	/// stay in step, or a disabled component keeps receiving events.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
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
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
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
	/// For Amazon, only a purchase request is sent, and credit arrives later via
	/// purchaseSuccessfulEvent. For Google, purchase and consume are both requested at once. Both
	/// purchaseSucceededEvent and consumePurchaseSucceededEvent call the shared success routine.
	/// </summary>
	void TryToConsumeProduct(string productIDIN){
		Debug.Log("############" + productIDIN.ToString());
		
		
		if(PlayerPrefs.GetString("appstore") == "amazon"){
			AmazonIAP.initiatePurchaseRequest( productIDIN );	
		} else if(PlayerPrefs.GetString("appstore") == "google"){
			GoogleIAB.purchaseProduct(productIDIN);	
			GoogleIAB.consumeProduct( productIDIN );
		}
		

	}
	
	/// <summary>
	/// Only logs; no store call is made.
	/// </summary>
	void TryToRestorePurchases(){
		Debug.Log("TryToRestorePurchases() called");

	}

	/// <summary>
	/// Fires after GoogleIAB.init and starts the inventory query for the configured Google product
	/// IDs.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log( "#########################" + " billingSupportedEvent" );
		billingIsSupported = true;
		
		GoogleIAB.queryInventory( googleIABProductIDs );

	}


	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "########################" + " billingNotSupportedEvent: " + error );
		billingIsSupported = false;
	}


	/// <summary>
	/// Only logs counts and contents; owned purchases found here are not credited.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "#################" + " queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}

	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}


	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	/// <summary>
	/// Passes the Google productId to the shared routine that grants the purchase.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "##########################" + " purchaseSucceededEvent: " + purchase );
		DoPurchaseSuccessfulImplementation( purchase.productId );	
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
	}
	
	/// <summary>
	/// Also credits the product, the same as purchaseSucceededEvent does.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		
		DoPurchaseSuccessfulImplementation( purchase.productId );
		
		
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	#endregion


	#region AmazonIAP
	
	void GetListOfSKUsFromAmazonServer(){
		AmazonIAP.initiateItemDataRequest( amazonProductIDs );
	}
	

	void itemDataRequestFailedEvent()
	{
		Debug.Log("############# itemDataRequestFailedEvent() called");
		AmazonIAP.Log( "itemDataRequestFailedEvent" );
	}
	
	
	void itemDataRequestFinishedEvent( List<string> unavailableSkus, List<AmazonItem> availableItems )
	{
		Debug.Log("############# itemDataRequestFinishedEvent() called");

		AmazonIAP.Log( "itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count );
	}
	
	
	/// <summary>
	/// Only the Amazon failure path reaches the cancellation hook, which does nothing.
	/// </summary>
	void purchaseFailedEvent_amazon( string reason )
	{
		AmazonIAP.Log( "purchaseFailedEvent: " + reason );
		DoThingsWhenIAPUnsuccessfulOrCancelled();
	}
	
	
	/// <summary>
	/// The receipt's sku is the product ID matched against the cash bundles.
	/// </summary>
	void purchaseSuccessfulEvent( AmazonReceipt receipt )
	{
		AmazonIAP.Log( "purchaseSuccessfulEvent: " + receipt );
		DoPurchaseSuccessfulImplementation( receipt.sku );
	}
	
	
	void purchaseUpdatesRequestFailedEvent()
	{
		AmazonIAP.Log( "purchaseUpdatesRequestFailedEvent" );
	}
	
	
	/// <summary>
	/// Revoked SKUs appear only as a count in the log, and no credit is taken back.
	/// </summary>
	void purchaseUpdatesRequestSuccessfulEvent( List<string> revokedSkus, List<AmazonReceipt> receipts )
	{
		AmazonIAP.Log( "purchaseUpdatesRequestSuccessfulEvent. revoked skus: " + revokedSkus.Count );
		foreach( var r in receipts )
			AmazonIAP.Log( r.ToString() );
	}
	
	void onSdkAvailableEvent( bool isTestMode )
	{
		AmazonIAP.Log( "###################" + " onSdkAvailableEvent. isTestMode: " + isTestMode );
	}
	
	
	void onGetUserIdResponseEvent( string userId )
	{
		AmazonIAP.Log( "onGetUserIdResponseEvent: " + userId );
	}
	#endregion

	/// <summary>
	/// First sets playerMadeAPurchase, which AmazonAdsPersistentObject checks before starting
	/// banners on later launches. It then hides the Amazon banner and destroys the AdMob banner.
	/// Cash is added last.
	/// </summary>
	void DoPurchaseSuccessfulImplementation(string productIDIN){
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);
		
		EasyAmazonAdsManager.HideBanner();
		AdMobAndroid.destroyBanner();
		
		// An unlisted ID still sets the purchase flag and removes banners, but adds no cash.
		if(productIDIN == "5000wrongwaydodge") {
				// GetInt returns 0 when totalCash is unset. For example, a stored 1200 plus this
				// bundle becomes 6200.
				PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 5000);
		} else if(productIDIN == "50000wrongwaydodge") {
				PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 50000);
		} else if(productIDIN == "500000wrongwaydodge") {
				PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 500000);
		} else if(productIDIN == "5000000wrongwaydodge") {
				PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 5000000);
		} 
	}
	
	void DoThingsWhenIAPUnsuccessfulOrCancelled(){
	}
}
