using StandIn;
using UnityEngine;

public static partial class Program
{
	// ---- scene "upgrade": the world map ----
	static void UpgradeScene()
	{
		Cam("Camera1").tag = "MainCamera";
		LoadingObject();
	}
}
