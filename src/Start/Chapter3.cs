using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>Chapter 3: the levels 3-1 ... 3-6 (crystals, tower zones, the high ground of 3-5, the zones that show units
/// behind cover), the boss level 3-8 (dialogues, the lantern contest, EN7, the boss EN3Boss) and the ending "continu".</summary>
public static partial class Program
{
	static partial void RegisterChapter3()
	{
		// Each level: its camera limits (the rig's x, z), its rally areas, and its zones (kind, x, z, size).
		Engine.RegisterScene("3-1", () => BattleCommon(Level3x<storyLine3_1>("3-1", new Vector2(10, -90), new Vector2(165, 45),
			new[] { new Vector3(100, 0, 50), new Vector3(70, 0, 30) }, (typeof(TowderFlag), 85, 56, 8), (typeof(zheErea), 60, 40, 10))));
		Engine.RegisterScene("3-2", () => BattleCommon(Level3x<storyLine3_2>("3-2", new Vector2(-15, -95), new Vector2(200, -40),
			new[] { new Vector3(120, 0, 10), new Vector3(65, 0, 15) }, (typeof(TowderFlag), 61, 20, 8), (typeof(zheErea), 90, 10, 10))));
		Engine.RegisterScene("3-3", () => BattleCommon(Level3x<storyLine3_3>("3-3", new Vector2(50, -125), new Vector2(165, -15),
			new[] { new Vector3(110, 0, 30), new Vector3(120, 0, -10) }, (typeof(TowderFlag), 122, 38, 8), (typeof(zheErea), 100, 20, 10))));
		Engine.RegisterScene("3-4", () => BattleCommon(Level3x<storyLine3_4>("3-4", new Vector2(55, -110), new Vector2(180, -5),
			new[] { new Vector3(110, 0, 40), new Vector3(130, 0, 10) }, (typeof(TowderFlag), 124, 49, 8), (typeof(zheErea), 100, 25, 10))));
		Engine.RegisterScene("3-5", () => BattleCommon(Level3x<storyLine3_5>("3-5", new Vector2(50, -105), new Vector2(140, -25),
			new[] { new Vector3(100, 0, 20), new Vector3(100, 0, 0) }, (typeof(HiglandFlag), 124, 10, 34), (typeof(TowderFlag), 116, 27, 8), (typeof(zheErea), 90, 10, 10))));
		Engine.RegisterScene("3-6", () => BattleCommon(Level3x<storyLine3_6>("3-6", new Vector2(-150, -240), new Vector2(270, -45),
			new[] { new Vector3(60, 0, 0), new Vector3(40, 0, 0) }, (typeof(TowderFlag), 39, 15, 10), (typeof(zheErea), 60, -10, 10))));
		Engine.RegisterScene("3-8", () => BattleCommon(Level38()));
		Engine.RegisterScene("continu", ContinueScene);
	}

	/// <summary>Levels 3-1 ... 3-6: their scripts take the same fields (heroes, buildings with the crystal, EN1 ... EN6 and
	/// EN1Boss2, the clouds that open the level); a zone is a trigger box on layer 2 with its script.</summary>
	static GameObject Level3x<T>(string level, Vector2 low, Vector2 high, Vector3[] rallyAreas, params (System.Type kind, float x, float z, float size)[] zones) where T : MonoBehaviour
	{
		return Cached("level " + level, () =>
		{
			T s = LevelWith<T>(level, low, high, true, rallyAreas);
			typeof(T).GetField("CloudLeft")?.SetValue(s, Obj("CloudLeft", s.gameObject, -60, 20, 50));
			typeof(T).GetField("CloudRight")?.SetValue(s, Obj("CloudRight", s.gameObject, 200, 20, 50));
			foreach (var z in zones)
			{
				BoxCollider box = Obj(z.kind.Name, s.gameObject, z.x, 3, z.z).AddComponent<BoxCollider>();
				box.gameObject.layer = 2;
				box.isTrigger = true;
				box.size = new Vector3(z.size, 10, z.size);
				Component c = box.gameObject.AddComponent(z.kind);
				// The high ground of 3-5 stands about 5 over the field (a unit on it looks for targets from its feet); the
				// towers here are flat ground.
				if (c is HiglandFlag h) h.standHigh = 5;
				if (c is TowderFlag t) t.standHigh = 0;
			}
			return s.gameObject;
		});
	}

	/// <summary>Level 3-8: the dialogues (UI/DHK), seven lanterns to hold for the contest against EN7's side, then the
	/// boss EN3Boss with its effects (the burst, the dark ground) and EN7's respawn burst.</summary>
	static GameObject Level38()
	{
		return Cached("level 3-8", () =>
		{
			storyLine3_8 s = LevelObject<storyLine3_8>("3-8", new Vector2(38.16f, -90.18f), new Vector2(120.8f, -37.62f), false, out List<BoxCollider> rally, new Vector3(100, 0, 5), new Vector3(80, 0, 20));
			s.RallyPoint = rally;
			s.NowLevel = "3-8";
			s.Avery = Hero(CharecterEnum.Avery);
			s.Jessie = Hero(CharecterEnum.Jessie);
			s.Aaron = Hero(CharecterEnum.Aaron);
			s.Temple = BuildingPrefab(BulidingEnum.Temple);
			s.Farm = BuildingPrefab(BulidingEnum.Farm);
			s.Crystal = BuildingPrefab(BulidingEnum.Crystal);
			s.Lantern = BuildingPrefab(BulidingEnum.Lantern);
			s.EN1 = UnitPrefab(CharecterEnum.EN1);
			s.EN2 = UnitPrefab(CharecterEnum.EN2);
			s.EN3 = UnitPrefab(CharecterEnum.EN3);
			s.EN4 = UnitPrefab(CharecterEnum.EN4);
			s.EN5 = UnitPrefab(CharecterEnum.EN5);
			s.EN6 = UnitPrefab(CharecterEnum.EN6);
			s.EN7 = UnitPrefab(CharecterEnum.EN7);
			s.EN1boss2 = UnitPrefab(CharecterEnum.EN1Boss2);
			s.EN3boss = UnitPrefab(CharecterEnum.EN3Boss);
			s.zhongliBoom = Fx("zhongliboom", false);
			s.em3bossboom = Fx("EN3BossBoom", false);
			s.grounddark = Cached("grounddark", () => Obj("grounddark"));
			s.En7Sd = Clip("EN7");
			s.boomSd = Clip("boom");
			return s.gameObject;
		});
	}

	/// <summary>The ending: ContineCam on the main camera glides over the 3-8 level (its scenery only, as iscontine
	/// tells the level), with its music, its cover (ze) and two buttons: rate (1) and back to the map (0).</summary>
	static void ContinueScene()
	{
		Camera cam = Cam("ContineCam");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(60, 20, -40);
		cam.gameObject.AddComponent<AudioSource>().clip = Clip("continu");
		ContineCam c = cam.gameObject.AddComponent<ContineCam>();
		c.changjing = Level38();
		c.ze = Add<GUITexture>(cam.gameObject, "ze");
		c.loading = Cached("Loading", () => LoadingObject().gameObject).GetComponent<Loading>();
		UICamera ui = UIRoot("UI Root", "UI", 1);
		string[] names = { "back", "rate" };
		for (int flag = 0; flag < 2; flag++)
		{
			ContineBtn b = Button<ContineBtn>(ui.gameObject, names[flag], 0, -flag);
			b.flag = flag;
			b.maincontent = cam.gameObject;
			Localized(b.gameObject, "Label", flag == 1 ? "Rate" : "Back");
		}
	}
}
