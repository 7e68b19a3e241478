namespace Soomla.Store.Example{

	/// <summary>
	/// The store's assets: one good, the non-consumable item that removes ads.
	/// </summary>
	public class ExampleAssets : IStoreAssets {

		public const string NO_ADS_ITEM_ID = "no_ads";

		public VirtualGood[] GetGoods(){
			return new VirtualGood[] { new VirtualGood { ItemId = NO_ADS_ITEM_ID } };
		}
	}
}
