using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>The other levels of chapter 1: 1-2A, 1-4, 1-5 (the defence with its jump) and the boss level 1-8.</summary>
public static partial class Program
{
	static partial void RegisterChapter1()
	{
		Engine.RegisterScene("1-2A", () => BattleCommon(Level12A()));
		Engine.RegisterScene("1-4", () => BattleCommon(Level14()));
		Engine.RegisterScene("1-5", () => BattleCommon(Level15()));
		Engine.RegisterScene("1-8", () => BattleCommon(Level18()));
	}

	/// <summary>Level 1-2A: the map's monsters around two temples; the tutorial's arrows (the rally point's, the group's)
	/// wait hidden for the level to show them.</summary>
	static GameObject Level12A()
	{
		return Cached("level 1-2A", () =>
		{
			storyLine1_2A s = LevelObject<storyLine1_2A>("1-2A", new Vector2(-45, -105), new Vector2(55, -20), true, out List<BoxCollider> rally, new Vector3(28, 0, 22), new Vector3(40, 0, 10));
			s.RallyPoint = rally;
			s.NowLevel = "1-2A";
			Heroes(s);
			s.en1 = UnitPrefab(CharecterEnum.EN1);
			s.en2 = UnitPrefab(CharecterEnum.EN2);
			s.Temple = BuildingPrefab(BulidingEnum.Temple);
			s.Farm = BuildingPrefab(BulidingEnum.Farm);
			s.shoushi1 = Obj("shoushi1", s.gameObject, 57, 3, 38);
			s.shoushi1.AddComponent<Lv1_2shoushi1>();
			s.shoushi1.SetActive(false);
			s.shoushi2 = Obj("shoushi2", s.gameObject).AddComponent<Lv1_2shoushi2>();
			s.shoushi2.gameObject.SetActive(false);
			return s.gameObject;
		});
	}

	/// <summary>Level 1-4: the map's monsters on both sides and two temples.</summary>
	static GameObject Level14()
	{
		return Cached("level 1-4", () =>
		{
			storyLine1_4 s = LevelObject<storyLine1_4>("1-4", new Vector2(-45, -105), new Vector2(55, -40), true, out List<BoxCollider> rally, new Vector3(44, 0, 4), new Vector3(40, 0, 16));
			s.RallyPoint = rally;
			s.NowLevel = "1-4";
			Heroes(s);
			LaterFoes(s);
			s.Temple = BuildingPrefab(BulidingEnum.Temple);
			s.Farm = BuildingPrefab(BulidingEnum.Farm);
			return s.gameObject;
		});
	}

	/// <summary>Level 1-5: the heroes hold the west while waves come from the enemy's temples in the east; the jump
	/// (jump1_5), a strip across the way, sets whatever walks into it 35 west.</summary>
	static GameObject Level15()
	{
		return Cached("level 1-5", () =>
		{
			storyLine1_5 s = LevelObject<storyLine1_5>("1-5", new Vector2(-45, -105), new Vector2(160, -40), true, out List<BoxCollider> rally, new Vector3(118, 0, 22), new Vector3(135, 0, 30));
			s.RallyPoint = rally;
			s.NowLevel = "1-5";
			Heroes(s);
			LaterFoes(s);
			s.EN1 = UnitPrefab(CharecterEnum.EN1);
			s.EN2 = UnitPrefab(CharecterEnum.EN2);
			s.EN3 = UnitPrefab(CharecterEnum.EN3);
			s.Temple = BuildingPrefab(BulidingEnum.Temple);
			s.Farm = BuildingPrefab(BulidingEnum.Farm);
			BoxCollider jump = Obj("jump", s.gameObject, 100, 0, 22).AddComponent<BoxCollider>();
			jump.isTrigger = true;
			jump.size = new Vector3(2, 20, 100);
			jump.gameObject.AddComponent<jump1_5>();
			return s.gameObject;
		});
	}

	/// <summary>Level 1-8: the boss level. The heroes and the first foes are shut in the west; the Gate east of them (a
	/// building the heroes occupy, under the level so that it tells the level OpenGate), its two doors and its blocker;
	/// starZhangai bars the way to the boss's place in the far east.</summary>
	static GameObject Level18()
	{
		return Cached("level 1-8", () =>
		{
			storyLine1_8 s = LevelObject<storyLine1_8>("1-8", new Vector2(-45, -63.44f), new Vector2(12.39f, -23.07f), false, out List<BoxCollider> rally, new Vector3(62, 0, 22), new Vector3(78, 0, 22));
			s.RallyPoint = rally;
			s.NowLevel = "1-8";
			Heroes(s);
			s.EN1 = UnitPrefab(CharecterEnum.EN1);
			s.EN2 = UnitPrefab(CharecterEnum.EN2);
			s.EN3 = UnitPrefab(CharecterEnum.EN3);
			s.EN1Boss2 = UnitPrefab(CharecterEnum.EN1Boss2);
			s.EN1Boss = UnitPrefab(CharecterEnum.EN1Boss);
			s.Temple = BuildingPrefab(BulidingEnum.Temple);
			s.Farm = BuildingPrefab(BulidingEnum.Farm);
			GameObject gate = Building(BulidingEnum.Gate);
			gate.transform.parent = s.transform;
			gate.transform.localPosition = new Vector3(30, 0, 24);
			s.gateZhangai = Obj("gateZhangai", s.gameObject, 32, 0, 24);
			s.leftDoor = Obj("leftDoor", gate, 0, 0, -2);
			s.rightDoor = Obj("rightDoor", gate, 0, 0, 2);
			s.starZhangai = Obj("starZhangai", s.gameObject, 110, 0, 22);
			s.bossShowEff = Fx("bossShowEff", false);
			s.appearSound = Clip("appear");
			s.closeDoor = Clip("closeDoor");
			s.bossshowSound = Clip("bossshow");
			return s.gameObject;
		});
	}

	/// <summary>The three heroes' prefabs, in the fields every level script names alike.</summary>
	static void Heroes(MonoBehaviour level)
	{
		foreach (string hero in new[] { "Avery", "Jessie", "Aaron" })
			level.GetType().GetField(hero).SetValue(level, Hero((CharecterEnum)System.Enum.Parse(typeof(CharecterEnum), hero)));
	}
	/// <summary>The foes that come once chapter 2 is open (LevelUnlock 3): the owl EN1boss2, EN4 and the mage EN5.</summary>
	static void LaterFoes(MonoBehaviour level)
	{
		level.GetType().GetField("EN1boss2").SetValue(level, UnitPrefab(CharecterEnum.EN1Boss2));
		level.GetType().GetField("EN4").SetValue(level, UnitPrefab(CharecterEnum.EN4));
		level.GetType().GetField("EN5").SetValue(level, UnitPrefab(CharecterEnum.EN5));
	}
}
