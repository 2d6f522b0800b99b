// Stand-in for the game's ad wrapper AdsManager (an ad service): each call writes to the console which ad
// it would show.
using UnityEngine;

public class AdsManager
{
	static AdsManager instance = new AdsManager();

	public static AdsManager Instance { get { return instance; } }

	public void ShowStartApp() { Debug.Log("AdsManager: StartApp ad"); }
	public void ShowInterstitial() { Debug.Log("AdsManager: interstitial ad"); }
}
