// Stand-in for the Heyzap ad network SDK: fetch makes an ad of that kind available, show uses it up and
// writes to the console which ad it showed. No network is reached.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		internal static HashSet<string> available = new HashSet<string>();

		public static void start(string publisherId, int options) { }

		internal static void Show(string kind)
		{
			if (available.Remove(kind)) Debug.Log("Heyzap: " + kind + " ad shown");
		}
	}

	public static class HZInterstitialAd
	{
		public static void fetch() { HeyzapAds.available.Add("interstitial"); }
		public static bool isAvailable() { return HeyzapAds.available.Contains("interstitial"); }
		public static void show() { HeyzapAds.Show("interstitial"); }
	}

	public static class HZIncentivizedAd
	{
		public static void fetch() { HeyzapAds.available.Add("incentivized"); }
		public static bool isAvailable() { return HeyzapAds.available.Contains("incentivized"); }
		public static void show() { HeyzapAds.Show("incentivized"); }
	}

	public static class HZVideoAd
	{
		public static void fetch() { HeyzapAds.available.Add("video"); }
		public static bool isAvailable() { return HeyzapAds.available.Contains("video"); }
		public static void show() { HeyzapAds.Show("video"); }
	}
}
