/*
 * Exercises the store scene. StoreInventory balances are static and outlive loads, so the tests
 * give or take the no_ads item themselves, then load "store" and read the three unlock prefs
 * through unlocked.
 */
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

public class StoreTests
{
	const string noAds = ExampleAssets.NO_ADS_ITEM_ID;

	static (float, float, int) unlocked => (PlayerPrefs.GetFloat("full_lap_lockimage"), PlayerPrefs.GetFloat("level_lockimage"), PlayerPrefs.GetInt("ads_removed"));

	[Fact]
	public void Opening_the_store_restores_an_owned_no_ads_item()
	{
		StoreInventory.GiveItem(noAds, 1);
		Host.Load("store");
		// The item is taken back after the load, so only the second load sees a zero balance.
		StoreInventory.TakeItem(noAds, 1);
		Assert.Equal((11f, 11f, 1), unlocked);
		Host.Load("store");
		Assert.Equal((0f, 0f, 0), unlocked);
	}

	[Fact]
	public void Buying_no_ads_comes_back_unpaid()
	{
		Host.Load("store");
		PurchasableVirtualItem cancelled = null;
		StoreEvents.OnMarketPurchaseCancelled += item => cancelled = item;
		Host.Run("tap store purchase_noads");
		Assert.Equal(noAds, cancelled.ItemId);
		Assert.Equal((0, (0f, 0f, 0)), (StoreInventory.GetItemBalance(noAds), unlocked));
		// With the static item cleared, the next purchase tap should print a line containing
		// SOOMLA/UNITY.
		window_soomlacall.nonconsumable = null;
		Assert.Contains("SOOMLA/UNITY", Host.Run("tap store purchase_noads"));
	}

	[Fact]
	public void Removing_the_item_takes_one_and_never_goes_below_zero()
	{
		StoreInventory.GiveItem(noAds, 2);
		Host.Load("store");
		Host.Run("tap store remove_item");
		Assert.Equal(1, StoreInventory.GetItemBalance(noAds));
		// Starting from 2, three removals end at 0, not -1.
		Host.Run("tap store remove_item", "tap store remove_item");
		Assert.Equal(0, StoreInventory.GetItemBalance(noAds));
	}

	[Fact]
	public void The_back_key_returns_to_the_main_menu()
	{
		Host.Load("store");
		Host.Run("key Escape", "frames 1");
		Assert.Equal(12, Application.loadedLevel);
	}
}
