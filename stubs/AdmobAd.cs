// Stand-in for the ad plug-in: it shows no ad and only says on the console that one was requested.
using System;

/// <summary>
/// The one ad plug-in instance that the game asks for interstitials.
/// </summary>
public class AdmobAd
{
	private static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd()
	{
		Console.WriteLine("Ad: interstitial requested");
	}
}
