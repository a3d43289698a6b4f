// Stand-in for the Tapjoy offer-wall plug-in (an ad and reward service, not rebuilt): it prints each call and
// never pays, so the points earned stay 0.
using System;

public class TapjoyPlugin
{
	public static void ShowOffers()
	{
		Console.WriteLine("TapjoyPlugin.ShowOffers: the offer wall opens");
	}

	public static void GetTapPoints()
	{
		Console.WriteLine("TapjoyPlugin.GetTapPoints: 0 points");
	}
}
