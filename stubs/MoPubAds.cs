// Stand-in for the MoPub ad calls (an ad service, not rebuilt): it shows nothing and only logs
// what the game asks of it.
using UnityEngine;

public static class MoPubAds
{
	public static string _interstitialOnSelectionId = "interstitial-on-selection";

	public static void loadAd(string adUnitId) { Debug.Log("ads: load " + adUnitId); }
	public static void showAd(string adUnitId) { Debug.Log("ads: show " + adUnitId + " (nothing shown)"); }
	public static void hideBanner() { Debug.Log("ads: hide banner"); }
}
