using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>Level 1-1, the tutorial: Level1_1 leads the player step by step through dialogues and hint arrows.</summary>
public static partial class Program
{
	static partial void RegisterTutorial()
	{
		Engine.RegisterScene("1-1", () => BattleCommon(Level11()));
	}

	/// <summary>The tutorial's level object: the heroes, monsters and buildings it spawns (its farm prefab is named "farm"
	/// and its temple "teleport1", the names it waits for), Attackrange and Detectrange that step1 finds, the barrier of the
	/// first waves (tepzhangai), the rally area, the arrows (inactive until a step shows them) and two triggers that put an
	/// arrow away when Avery walks in.</summary>
	static GameObject Level11()
	{
		return Cached("level 1-1", () =>
		{
			Level1_1 s = LevelObject<Level1_1>("1-1", new Vector2(-33.16367f, -95.89926f), new Vector2(-17.03647f, -75.99779f), false, out List<BoxCollider> rally, new Vector3(58, 0, -6));
			GameObject g = s.gameObject;
			rally[0].gameObject.SetActive(false);
			s.RallyPoint = rally;
			s.NowLevel = "1-1";
			s.Avery = Hero(CharecterEnum.Avery);
			s.Jessie = Hero(CharecterEnum.Jessie);
			s.Aaron = Hero(CharecterEnum.Aaron);
			s.en1 = UnitPrefab(CharecterEnum.EN1);
			s.en2 = UnitPrefab(CharecterEnum.EN2);
			s.Farm = Cached("farm", () => Renamed(Building(BulidingEnum.Farm), "farm"));
			s.Temple = Cached("teleport1", () => Renamed(Building(BulidingEnum.Temple), "teleport1"));
			s.appearSound = Clip("appear");
			Obj("Attackrange", g);
			Obj("Detectrange", g);
			s.tepzhangai = Obj("tepzhangai", g);
			s.tepzhangai.SetActive(false);

			s.shoushi1 = Arrow<shoushi1>(g, "shoushi1").gameObject;
			s.shoushi1_2 = Arrow<shoushi1_2>(g, "shoushi1_2").gameObject;
			s.shoushi1_3 = Arrow<shoushi1_3>(g, "shoushi1_3").gameObject;
			s.shoushi4 = Arrow<shoushi4>(g, "shoushi4").gameObject;
			s.shoushi2 = Arrow<fesshoushi2>(g, "shoushi2").gameObject;
			s.shoushi4_1 = Arrow<shoushi4_1>(g, "shoushi4_1").gameObject;
			s.shoushi4_2 = Arrow<shoushi4_2>(g, "shoushi4_2").gameObject;
			shoushi5 farm = Arrow<shoushi5>(g, "shoushi5");
			farm.ObjName = "farm";
			s.shoushi5 = farm.gameObject;
			shoushi5 temple = Arrow<shoushi5>(g, "shoushi6");
			temple.ObjName = "teleport1";
			s.shoushi6 = temple.gameObject;
			s.shoushi7 = Arrow<shoushi7>(g, "shoushi7").gameObject;
			s.shoushi8 = Arrow<shoushi8>(g, "shoushi8").gameObject;
			s.shoushi9 = Arrow<shoushi9>(g, "shoushi9").gameObject;
			s.shoushi10 = Arrow<tk2dSprite>(g, "shoushi10").gameObject;
			s.shoushi11 = Arrow<Lv1_2shoushi2>(g, "shoushi11");
			s.shoushi911 = Arrow<shoushi911>(g, "shoushi911").gameObject;
			// Avery walking up to the first monster puts away the arrow to it; reaching the farm, the arrow to the farm.
			Trigger(g, "closeshoushi2", -3.86f, 0.51f).AddComponent<closeshoushi2>().s = s.shoushi2;
			Trigger(g, "step10", 45.3f, 50.5f).AddComponent<step10>();
			return g;
		});
	}
	static GameObject Renamed(GameObject g, string name) { g.name = name; return g; }
	static T Arrow<T>(GameObject level, string name) where T : Component
	{
		T a = Add<T>(level, name);
		if (!(a is tk2dSprite)) a.gameObject.AddComponent<tk2dSprite>();
		a.gameObject.SetActive(false);
		return a;
	}
	static GameObject Trigger(GameObject level, string name, float x, float z)
	{
		BoxCollider box = Obj(name, level, x, 0, z).AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(6, 8, 6);
		box.gameObject.layer = 2;
		return box.gameObject;
	}
}
