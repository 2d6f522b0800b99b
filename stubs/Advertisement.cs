// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched; it is ready once
// initialized, and showing one writes to the console.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId) { initialized = true; }
		public static bool IsReady() { return initialized; }
		public static void Show() { Debug.Log("Unity Ads: ad shown"); }
	}
}
