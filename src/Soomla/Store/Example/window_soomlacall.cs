/*
 * Sets up the Soomla store with ExampleAssets, and treats the first catalog good as the item that
 * removes ads. Once it is owned, it writes unlock and ads_removed flags to PlayerPrefs. It also
 * exposes buy and remove actions for that item. Escape loads the main_menu scene.
 */
using UnityEngine;
using System;

namespace Soomla.Store.Example{
public class window_soomlacall : MonoBehaviour {

		private int ads_removed;

		public static VirtualGood nonconsumable =null;  
	

	void Awake () {
	}
	int balance;
	void Start () {
		
		StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchaseCancelled +=onMarketPurchaseCancelled;
		StoreEvents.OnBillingSupported +=onBillingSupported;
		StoreEvents.OnBillingNotSupported +=onBillingNotSupported;
		StoreEvents.OnUnexpectedErrorInStore +=onUnexpectedErrorInStore;
		// Store event handlers are attached before Initialize so that the initialized event raised
		// from it reaches OnSoomlaStoreInitialized.
		SoomlaStore.Initialize(new ExampleAssets());
		checkIAP_purchasestatus ();

	}

	void Update () {
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel ("main_menu");
			}
		}

		public void OnSoomlaStoreInitialized(){
			// Index 0 of StoreInfo.Goods is taken as the ad-removal item. Reordering the goods in
			// ExampleAssets changes which item this refers to.
			nonconsumable= StoreInfo.Goods [0];
			checkIAP_purchasestatus ();
		}
		public void onBillingSupported(){
			
		}
		public void onBillingNotSupported(){
			
		}

		public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi)
		{
		
		}
		
		public void onUnexpectedErrorInStore (string message)
		{
		
		}


		void checkIAP_purchasestatus ()
		{
			balance = Soomla.Store.StoreInventory.GetItemBalance (nonconsumable.ItemId);
			// Any positive balance unlocks. For a balance of 1, both lock-image keys get 11 and
			// ads_removed gets 1; soomla_for_face reads that flag to skip interstitials.
			if (balance > 0) {
			
				PlayerPrefs.SetFloat ("full_lap_lockimage", 11);
				PlayerPrefs.SetFloat ("level_lockimage", 11);
				PlayerPrefs.SetInt ("ads_removed", 1);
			
			}
		}
		public void purchase_noads () {
		
				// A failed purchase request is only logged. Ownership is picked up later, when
				// checkIAP_purchasestatus sees a positive balance.
				try {
					StoreInventory.BuyItem (nonconsumable.ItemId);
			
				} catch (Exception e) {
					Debug.Log ("SOOMLA/UNITY" + e.Message);
				}

		
		}
		public void remove_item () {
		
			// Takes back one unit of the item. The PlayerPrefs flags already written are left as
			// they are.
			Soomla.Store.StoreInventory.TakeItem (nonconsumable.ItemId, 1);
		
		}

		public void onRestoreTransactionsStarted () {

		}

		public void onRestoreTransactionsFinished (bool success) {

		}




	
}
}
