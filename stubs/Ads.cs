// Stand-ins for the ad SDKs (Unity Ads' Advertisement and the ad manager's UM_AdManager): no ad is
// fetched; each ad shown prints one line.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		// Ready unless a test sets it not ready.
		public static bool ready = true;
		public static bool IsReady(string zoneId) { return ready; }
		public static void Show(string zoneId) { Console.WriteLine("ad shown: " + zoneId); }
	}
}

public static class UM_AdManager {
	public static void Init() { }
	public static void LoadInterstitialAd() { }
	public static void ShowInterstitialAd() { Console.WriteLine("ad shown: interstitial"); }
	public static void StartInterstitialAd() { ShowInterstitialAd(); }
}
