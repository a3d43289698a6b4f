// Stand-ins for the ChartBoostAndroid and AMInterstitial interstitial ad plug-ins (ad networks, not rebuilt): each
// call prints itself; ChartBoost has a cached interstitial from cacheInterstitial until the next show.
using System;

public class ChartBoostAndroid
{
	static bool cached;

	public static void init(string appId, string appSignature) { Console.WriteLine("ChartBoostAndroid.init"); }
	public static void onStart() { Console.WriteLine("ChartBoostAndroid.onStart"); }

	public static void cacheInterstitial()
	{
		cached = true;
		Console.WriteLine("ChartBoostAndroid.cacheInterstitial");
	}

	public static bool hasCachedInterstitial()
	{
		Console.WriteLine("ChartBoostAndroid.hasCachedInterstitial: " + cached);
		return cached;
	}

	public static void showInterstitial(string location = null)
	{
		cached = false;
		Console.WriteLine("ChartBoostAndroid.showInterstitial");
	}
}

public class AMInterstitial
{
	public static void StartSDK(string appId, bool testing) { Console.WriteLine("AMInterstitial.StartSDK"); }
	public static void ShowInterstitial() { Console.WriteLine("AMInterstitial.ShowInterstitial"); }
}
