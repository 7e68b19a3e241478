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
		public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string itemId) : base(itemId) { }
	}

	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
	}

	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized, OnBillingSupported, OnBillingNotSupported;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static event Action<string> OnUnexpectedErrorInStore;

		internal static void Initialized()
		{
			OnBillingSupported?.Invoke();
			OnSoomlaStoreInitialized?.Invoke();
		}

		internal static void Cancelled(PurchasableVirtualItem item) => OnMarketPurchaseCancelled?.Invoke(item);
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
			StoreEvents.Initialized();
		}
	}

	public static class StoreInventory
	{
		static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId) => balances.TryGetValue(itemId, out var n) ? n : 0;
		public static void GiveItem(string itemId, int amount) => balances[itemId] = GetItemBalance(itemId) + amount;
		public static void TakeItem(string itemId, int amount) => balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount);

		// The market is not reached: every purchase comes back unpaid.
		public static void BuyItem(string itemId) => StoreEvents.Cancelled(StoreInfo.Goods.First(g => g.ItemId == itemId));
	}
}

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK }

	public class UserProfile
	{
		public Provider Provider;
	}

	public static class ProfileEvents
	{
		public static event Action OnSoomlaProfileInitialized, OnUserRatingEvent;
		public static event Action<UserProfile, string> OnLoginFinished;
		public static event Action<Provider, List<UserProfile>, string> OnGetContactsFinished;

		internal static void Initialized() => OnSoomlaProfileInitialized?.Invoke();
		internal static void LoggedIn(Provider provider) => OnLoginFinished?.Invoke(new UserProfile { Provider = provider }, "");
	}

	public static class SoomlaProfile
	{
		static readonly HashSet<Provider> loggedIn = new HashSet<Provider>();

		public static void Initialize() => ProfileEvents.Initialized();
		public static bool IsLoggedIn(Provider provider) => loggedIn.Contains(provider);
		public static void Logout(Provider provider) => loggedIn.Remove(provider);

		public static void Login(Provider provider)
		{
			loggedIn.Add(provider);
			ProfileEvents.LoggedIn(provider);
		}

		public static void UpdateStory(Provider provider, string message, string name, string caption, string description, string link, string pictureUrl)
			=> Console.WriteLine($"{provider} story: {message} | {name} | {caption} | {description} | {link} | {pictureUrl}");
	}
}
