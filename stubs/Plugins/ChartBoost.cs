// Stand-in for the ChartBoost Android ads plug-in: logs each call, shows no ad.
using StandIn;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature) { Engine.Log("ChartBoost: init " + appId); }
	public static void onStart() { Engine.Log("ChartBoost: onStart"); }
	public static void cacheInterstitial(string location) { Engine.Log("ChartBoost: cacheInterstitial " + location); }
	public static void cacheMoreApps() { Engine.Log("ChartBoost: cacheMoreApps"); }
	public static void showMoreApps() { Engine.Log("ChartBoost: showMoreApps"); }
}
