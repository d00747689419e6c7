// Stand-ins for the ad SDKs (RevMob, StartApp, AdMob for Android): each call prints what was
// asked for; no ad is fetched or shown.
using System.Collections.Generic;
using UnityEngine;

public class RevMob
{
	public static RevMob Start(Dictionary<string, string> appIds) { Engine.Print("Ad: RevMob started"); return new RevMob(); }
	public RevMobFullscreen CreateFullscreen() { Engine.Print("Ad: RevMob fullscreen created"); return new RevMobFullscreen(); }
	public void ShowFullscreen() { Engine.Print("Ad: RevMob fullscreen shown"); }
}

public class RevMobFullscreen { }

public enum AdMobAndroidAd { smartBanner }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	/// <summary>
	/// The ad unit ID is ignored and no banner is made; the AdMob plug-in requests a banner for
	/// that ad unit.
	/// </summary>
	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) { Engine.Print("Ad: AdMob " + type + " banner at " + placement); }
	public static void destroyBanner() { Engine.Print("Ad: AdMob banner removed"); }
	public static void requestInterstital(string adUnitId) { Engine.Print("Ad: AdMob interstitial requested"); }
	public static void displayInterstital() { Engine.Print("Ad: AdMob interstitial shown"); }
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { Engine.Print("Ad: StartApp ad loaded"); }
		public static void showAd() { Engine.Print("Ad: StartApp ad shown"); }
	}
}
