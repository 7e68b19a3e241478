// Stand-in for the Chartboost ad service (the rest of namespace ChartboostSDK): caching and showing
// an interstitial print what the service would do.
using System;

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial cached at " + location);
		public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial shown at " + location);
	}
}
