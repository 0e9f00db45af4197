// Stand-ins for the Chartboost and AdMob ad SDKs, ad services that aren't rebuilt: plain stand-ins with no
// network. Each call menu.cs makes is kept in asked and logged, so a run shows that the menu reached it.
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid
{
	public static readonly List<string> asked = new List<string>();

	static void Ask (string call)
	{
		asked.Add(call);
		Debug.Log("Chartboost: " + call);
	}

	public static void init (string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { Ask("init " + appId); }
	public static void cacheInterstitial (string location) { Ask("cacheInterstitial " + location); }
	public static void cacheMoreApps () { Ask("cacheMoreApps"); }
	public static void showMoreApps () { Ask("showMoreApps"); }
}

public enum AdMobBanner { Banner }

public enum AdMobLocation { BOTTOM_CENTER }

public static class AdMob
{
	public static readonly List<string> asked = new List<string>();

	static void Ask (string call)
	{
		asked.Add(call);
		Debug.Log("AdMob: " + call);
	}

	public static void init (string bannerId, string interstitialId) { Ask("init " + bannerId); }
	public static void setTestDevices (string[] devices) { Ask("setTestDevices " + string.Join(",", devices)); }
	public static void createBanner (AdMobBanner size, AdMobLocation location) { Ask("createBanner " + size + " " + location); }
}
