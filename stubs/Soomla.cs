// Stand-in for the Soomla store (billing) and profile (sign-in and sharing) plug-ins: only the members
// the game calls. Billing answers unpaid; only a test's own call to StoreInventory.GiveItem gives an item.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
	public class PurchasableVirtualItem
	{
		public string ItemId;
	}

	public class VirtualGood : PurchasableVirtualItem { }

	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized, OnBillingSupported, OnBillingNotSupported;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<string> OnUnexpectedErrorInStore;
	}

	public static class StoreInfo
	{
		public static List<VirtualGood> Goods = new List<VirtualGood>();
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.Goods = assets.GetGoods().ToList();
			StoreEvents.OnBillingSupported?.Invoke();
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
		}
	}

	public static class StoreInventory
	{
		static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		/// <summary>
		/// Any id reads 0 until it is given, with no check against the store's goods. The Soomla
		/// store throws VirtualItemNotFoundException for an unknown id.
		/// </summary>
		public static int GetItemBalance(string itemId) => balances.GetValueOrDefault(itemId);
		public static void GiveItem(string itemId, int amount) => balances[itemId] = GetItemBalance(itemId) + amount;
		public static void TakeItem(string itemId, int amount) => balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount);

		// The market is not reached: every purchase comes back unpaid.
		public static void BuyItem(string itemId)
		{
			Console.WriteLine("Billing: " + itemId + " unpaid, purchase cancelled");
			StoreEvents.OnMarketPurchaseCancelled?.Invoke(StoreInfo.Goods.First(g => g.ItemId == itemId));
		}
	}
}

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK }

	public class UserProfile { }

	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized, OnUserRatingEvent;
		public static Action<UserProfile, string> OnLoginFinished;
		public static Action<Provider, List<UserProfile>, string> OnGetContactsFinished;
	}

	public static class SoomlaProfile
	{
		static readonly HashSet<Provider> loggedIn = new HashSet<Provider>();

		public static void Initialize() => ProfileEvents.OnSoomlaProfileInitialized?.Invoke();
		public static bool IsLoggedIn(Provider provider) => loggedIn.Contains(provider);
		public static void Logout(Provider provider) => loggedIn.Remove(provider);

		/// <summary>
		/// Login succeeds at once and raises OnLoginFinished before returning, with no provider
		/// dialog as in the Soomla profile plug-in.
		/// </summary>
		public static void Login(Provider provider)
		{
			loggedIn.Add(provider);
			ProfileEvents.OnLoginFinished?.Invoke(new UserProfile(), "");
		}

		public static void UpdateStory(Provider provider, string message, string name, string caption, string description, string link, string pictureUrl)
			=> Console.WriteLine($"{provider} story: {message} | {name} | {caption} | {description} | {link} | {pictureUrl}");
	}
}
