// Stand-in for the AdMob ads plug-in: logs each call, shows no ad.
using StandIn;

public static class AdMobUnityPlugin
{
	public static void SetBanner(string size) { Engine.Log("AdMob: SetBanner " + size); }
	public static void ShowAds() { Engine.Log("AdMob: ShowAds"); }
	public static void HideAds() { Engine.Log("AdMob: HideAds"); }
}
