using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>Chapter 2: levels 2-1 ... 2-4 (the map's monsters around farms and temples) and 2-8 (dialogues, the fog, the
/// broken bridge and the boss EN2Boss).</summary>
public static partial class Program
{
	static partial void RegisterChapter2()
	{
		Engine.RegisterScene("2-1", () => BattleCommon(Cached("level 2-1", () => LevelWith<storyLine2_1>("2-1", new Vector2(20, -70), new Vector2(120, -40), true, new Vector3(95, 0, 20), new Vector3(110, 0, 28)).gameObject)));
		Engine.RegisterScene("2-2", () => BattleCommon(Cached("level 2-2", () => LevelWith<storyLine2_2>("2-2", new Vector2(10, -135), new Vector2(165, 25), true, new Vector3(80, 0, 85), new Vector3(155, 0, 15), new Vector3(100, 0, -45)).gameObject)));
		Engine.RegisterScene("2-3", () => BattleCommon(Cached("level 2-3", () => LevelWith<storyLine2_3>("2-3", new Vector2(0, -95), new Vector2(165, -35), true, new Vector3(130, 0, 10), new Vector3(140, 0, 30)).gameObject)));
		Engine.RegisterScene("2-4", () => BattleCommon(Level24()));
		Engine.RegisterScene("2-8", () =>
		{
			GameObject level = Level28();
			BattleCommon(level);
			level.GetComponent<storyLine2_8>().fow = GameObject.Find("FogOfWar").transform;
		});
	}

	/// <summary>Level 2-4: the heroes' plateau between two enemy bases whose waves climb onto it; at each way up, a jump2_4
	/// trigger lifts what enters by the step from the bases' ground (y 11.72) to the plateau's (y 13.11).</summary>
	static GameObject Level24()
	{
		return Cached("level 2-4", () =>
		{
			storyLine2_4 s = LevelWith<storyLine2_4>("2-4", new Vector2(-130, -75), new Vector2(250, 0), true, new Vector3(-75, 0, 20), new Vector3(205, 0, 20));
			foreach (float x in new[] { 35f, 95f })
			{
				BoxCollider box = Obj("jump2_4", s.gameObject, x, 12, 20).AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(1, 4, 30);
				box.gameObject.AddComponent<jump2_4>().pos = new Vector3(0, 1.39f, 0);
			}
			return s.gameObject;
		});
	}

	/// <summary>Level 2-8: the clouds that part, the bridge that breaks (its piece, the barrier and the icy smoke), the
	/// thunder, the boss; the fog `fow` is the battle's own FogOfWar, handed in when the scene is built.</summary>
	static GameObject Level28()
	{
		return Cached("level 2-8", () =>
		{
			storyLine2_8 s = LevelWith<storyLine2_8>("2-8", new Vector2(10, -95), new Vector2(130, -40), true, new Vector3(165, 0, 85));
			s.en2boss = Hero(CharecterEnum.EN2Boss);
			s.CloudLeft = Obj("CloudLeft", s.gameObject, 0, 22, -13.8f);
			s.CloudRight = Obj("CloudRight", s.gameObject, 40, 22.5f, -13.8f);
			s.breakBrg = Obj("breakBrg", s.gameObject, 238, 19, 79);
			s.brgzhangai = Obj("brgzhangai", s.gameObject, 238, 19, 79);
			s.icesmok = Obj("icesmok", s.gameObject, 238, 19, 79);
			s.icesmok.AddComponent<ParticleSystem>();
			foreach (GameObject g in new[] { s.CloudLeft, s.CloudRight, s.brgzhangai, s.icesmok }) g.SetActive(false);
			s.thunder = Clips("thunder", 3);
			s.breakSd = Clip("breakBridge");
			s.breakSd1 = Clip("breakIce");
			s.bossshowSound = Clip("bossshow");
			return s.gameObject;
		});
	}
}
