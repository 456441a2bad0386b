using StandIn;
using UnityEngine;

public static partial class Program
{
	/// <summary>The equipment, bag and store panel `main` of the scene "upgrade", hidden until a right-hand button opens it.</summary>
	static main EquipmentPanel(controlScript con)
	{
		main m = Obj("main").AddComponent<main>();
		m.con = con;
		return m;
	}

	/// <summary>The ShenBin panel that RightButtnScript.shenbin instantiates.</summary>
	static ShenBinUpgrade ShenBinPrefab()
	{
		return Engine.Prefab(() => Obj("ShenBin")).AddComponent<ShenBinUpgrade>();
	}
}
