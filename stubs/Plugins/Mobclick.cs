// Stand-in for the Umeng analytics plug-in: logs each call, sends nothing.
using System.Collections.Generic;
using System.Linq;
using StandIn;

public static class MobclickAgent
{
	public static void onResume() { Engine.Log("Mobclick: onResume"); }
	public static void onEvent(string eventId, Dictionary<string, string> attributes)
	{
		Engine.Log("Mobclick: onEvent " + eventId + " " + string.Join(",", attributes.Select(kv => kv.Key + "=" + kv.Value)));
	}
}
