using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>The battles' units, buildings and effects, each built once as a prefab (an asset) and reused.</summary>
public static partial class Program
{
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	static GameObject Cached(string key, System.Func<GameObject> make)
	{
		if (!prefabs.TryGetValue(key, out GameObject p)) prefabs[key] = p = Engine.Prefab(make);
		return p;
	}
	static AudioClip[] Clips(string name, int n) { return Enumerable.Range(1, n).Select(i => Clip(name + i)).ToArray(); }

	/// <summary>A unit: CharecterBaseScript (team A for the heroes and soldiers, C for the enemies) with NavMeshAgent and
	/// CharacterController, and a child "model" with its Animation and CharecterAnimationBridge. The clips (each with its
	/// "L" twin) carry the events that drive the fight: Idle looks for a target, Attack1.. hits and looks again, Death ends
	/// the unit. Enemies get AI (but the bosses, whose own scripts lead them), and each kind the scripts it implies.</summary>
	public static GameObject UnitPrefab(CharecterEnum kind) { return Cached("unit " + kind, () => Unit(kind)); }

	static GameObject Unit(CharecterEnum kind)
	{
		bool hero = kind <= CharecterEnum.Jessie, soldier = kind >= CharecterEnum.Swordsman && kind <= CharecterEnum.HammerThrower;
		bool boss = kind == CharecterEnum.EN1Boss || kind == CharecterEnum.EN2Boss || kind == CharecterEnum.EN3Boss;
		GameObject g = Obj(kind.ToString());
		g.AddComponent<NavMeshAgent>().speed = kind == CharecterEnum.Cavalry ? 7 : hero || soldier ? 5 : 4;
		g.AddComponent<CharacterController>().radius = 0.8f;
		CharecterBaseScript c = g.AddComponent<CharecterBaseScript>();
		c.Chartcer = kind;
		c.thisTeam = hero || soldier ? TeamEnum.A : TeamEnum.C;
		c.Lv = 1;
		// What the prefab holds before Start loads the stats (an order may come first, as a Temple's does).
		PlayerInfo stats = GetCharcterData.GetData(kind, 1);
		c.HPValue = c.HPValueBase = stats.HPValueBase;
		c.attackDistance = stats.attackDistance;
		c.AttackBack = true;
		c.AttackCount = boss ? 2 : 1;
		c.detectionDistance = kind == CharecterEnum.Aaron || kind == CharecterEnum.HammerThrower ? 14 : 9;
		c.selecedSound = Clips(kind + "Selected", 1);
		c.attackSound = Clips(kind + "Attack", 1);
		c.AaronAttackStartSound = Clip("AaronAttackStart");
		c.AaronAttackEndSound = Clip("AaronAttackEnd");
		GameObject model = Obj("model", g);
		c.animation = model.AddComponent<Animation>();
		model.AddComponent<CharecterAnimationBridge>().En1bossSound = Clips("En1boss", 7);
		c.clothContainer = Obj("cloth", model);
		c.wuqiContainerLeft = Obj("wuqi", model);
		c.camerContainer = Obj("camera", g);
		c.shadow = Obj("shadow", g);
		c.bloodBar = Add<tk2dSprite>(g, "bloodBar");
		c.bloodValue = Add<tk2dSprite>(c.bloodBar.gameObject, "bloodValue");
		if (hero) c.mouth = Obj("mouth", model);
		if (kind == CharecterEnum.HammerThrower) c.Hammer = Obj("Hammer", model);
		if (!hero && !soldier && !boss)
		{
			AI ai = g.AddComponent<AI>();
			ai.zhengchafanwei = kind == CharecterEnum.EN4 ? 12 : 8;
			ai.yidongfanwei = 3;
		}

		// The clips' events: who looks for a target (findtarget's parameter names the finder) and what an attack does.
		string find = kind == CharecterEnum.EN7 ? "En7" : boss ? kind.ToString() : "";
		AnimClip(c.animation, "Idle", true, (0.5f, "findtarget", find));
		foreach (string state in new[] { "Run", "Selected", "Occupy", "Behit" }) AnimClip(c.animation, state, true);
		AnimClip(c.animation, "Death", false, kind == CharecterEnum.EN7 ? (0.9f, "En7Death", 0) : (0.9f, "doDeath", null));
		for (int i = 1; i <= c.AttackCount; i++)
			AnimClip(c.animation, "Attack" + i, true,
				kind == CharecterEnum.Aaron ? new[] { (0.5f, "doAaronAttackBR", (object)null), (0.9f, "doAaronFindBR", null) }
				: kind == CharecterEnum.HammerThrower ? new[] { (0.3f, "doHammerThrowerAttackBR", (object)null) }
				: kind == CharecterEnum.EN3 ? new[] { (0.5f, "doEN3Attack", (object)null), (0.9f, "findtarget", find) }
				: kind == CharecterEnum.EN4 ? new[] { (0.5f, "doEN4Attack", (object)0) }
				: kind == CharecterEnum.EN6 ? new[] { (0.3f, "En6Attack", (object)0), (0.5f, "En6Attack", 1), (0.9f, "findtarget", find) }
				: boss ? new[] { (0.5f, kind.ToString().Replace("EN", "En") + "Attack", (object)i), (0.9f, "findtarget", find) }
				: new[] { (0.5f, "doAttack", (object)null), (0.9f, "findtarget", find) });

		switch (kind)
		{
			case CharecterEnum.Aaron:
				AaronWUqi w = Obj("AaronWUqi", model).AddComponent<AaronWUqi>();
				w.bullet = Fx("AaronBullet", false);
				w.exp1 = w.exp2 = Fx("AaronExp", false);
				w.macball = Obj("macball", w.gameObject);
				break;
			case CharecterEnum.EN1:
			case CharecterEnum.EN2:
			case CharecterEnum.EN3:
				MonoBehaviour weapons = (MonoBehaviour)g.AddComponent(System.Type.GetType(kind + "Script"));
				weapons.GetType().GetField("wuqiContant").SetValue(weapons, c.wuqiContainerLeft.transform);
				weapons.GetType().GetField("charcter").SetValue(weapons, c);
				break;
			case CharecterEnum.EN4:
				EN4Attack en4 = g.AddComponent<EN4Attack>();
				g.AddComponent<AudioSource>();
				en4.chart = c;
				en4.head = Obj("head", model);
				en4.boom = Fx("EN4Boom", false);
				en4.go = Clips("EN4Go", 2);
				en4.scream0 = en4.scream = en4.bomb = en4.death = Clip("EN4");
				break;
			case CharecterEnum.EN6:
				EN6Script en6 = g.AddComponent<EN6Script>();
				en6.charctbase = c;
				en6.attackSd = Clips("EN6Attack", 2);
				en6.death = Clip("EN6Death");
				en6.EN6Ball = Cached("EN6Ball", () =>
				{
					EN6ShootBall ball = Obj("EN6Ball").AddComponent<EN6ShootBall>();
					ball.iceblock = Fx("iceblock", false);
					ball.shoot = Clip("EN6Shoot");
					ball.freeze = Clips("freeze", 2);
					return ball.gameObject;
				});
				break;
			case CharecterEnum.EN7:
				EN7Script en7 = g.AddComponent<EN7Script>();
				en7.zhongliboom = Fx("zhongliboom", false);
				en7.death = Clips("EN7Death", 2);
				en7.attack = Clips("EN7Attack", 2);
				break;
			case CharecterEnum.EN1Boss2:
				EN1Boss2Script b2 = g.AddComponent<EN1Boss2Script>();
				b2.texiao1 = Fx("EN1Boss2Fx1", false);
				b2.texiao2 = Fx("EN1Boss2Fx2", false);
				b2.deathsound = Clip("EN1Boss2Death");
				break;
			case CharecterEnum.EN1Boss:
				EN1BossScript b1 = g.AddComponent<EN1BossScript>();
				b1.hiteff = b1.hiteff2 = Fx("EN1BossHit", false);
				break;
			case CharecterEnum.EN2Boss:
				EN2BossScript e2 = g.AddComponent<EN2BossScript>();
				e2.iceblock = e2.df1 = Fx("EN2BossFx", false);
				e2.laght = e2.yiban = e2.attack1 = e2.freeze = Clips("EN2Boss", 4);
				e2.deathsd = Clip("EN2BossDeath");
				break;
			case CharecterEnum.EN3Boss:
				EN3BossScript e3 = g.AddComponent<EN3BossScript>();
				e3.df1 = e3.boom = Fx("EN3BossFx", false);
				e3.laght = e3.attack1 = Clips("EN3Boss", 4);
				e3.death = Clip("EN3BossDeath");
				break;
		}
		return g;
	}

	/// <summary>Adds the clip NAME and its left-facing twin NAME+"L", 1 s long, with events (time, function, int or string
	/// parameter).</summary>
	static void AnimClip(Animation anim, string name, bool loop, params (float t, string f, object p)[] events)
	{
		foreach (string n in new[] { name, name + "L" })
		{
			AnimationClip clip = new AnimationClip { wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
			foreach (var e in events)
				clip.AddEvent(new AnimationEvent { time = e.t, functionName = e.f, intParameter = e.p is int i ? i : 0, stringParameter = e.p as string ?? "" });
			anim.AddClip(clip, n);
		}
	}

	/// <summary>An effect: a particle system that, once done, deactivates itself (pooled, handed out by CFX_SpawnSystem)
	/// or is destroyed.</summary>
	static GameObject Fx(string name, bool pooled = true)
	{
		return Cached("fx " + name, () =>
		{
			GameObject g = Obj(name);
			g.AddComponent<ParticleSystem>().loop = false;
			g.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = pooled;
			return g;
		});
	}

	/// <summary>A building on layer 13 (the layer the scripts search for buildings), with a collider to be tapped and
	/// occupied, and bulidScript with what its kind reads: a Farm's nine sacks of rice, a Temple's training panel, a
	/// Crystal's gun (it fights for whoever holds it).</summary>
	public static GameObject BuildingPrefab(BulidingEnum kind) { return Cached("building " + kind, () => Building(kind)); }

	static GameObject Building(BulidingEnum kind)
	{
		GameObject g = Obj(kind.ToString());
		g.layer = 13;
		bool big = kind == BulidingEnum.Temple || kind == BulidingEnum.Crystal || kind == BulidingEnum.Gate;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = big ? new Vector3(4, 4, 4) : new Vector3(1.4f, 2, 1.4f);
		box.center = new Vector3(0, box.size.y / 2, 0);
		bulidScript b = g.AddComponent<bulidScript>();
		b.t_buliding = kind;
		b.Occupytime = kind == BulidingEnum.Temple || kind == BulidingEnum.Crystal ? 5 : 3;
		b.Lv = 1;
		b.cmain = Add<MeshRenderer>(g, "main").gameObject;
		b.part = Add<ParticleSystem>(g, "part");
		b.timeText = Add<tk2dTextMesh>(g, "timeText");
		b.whos = Add<tk2dAnimatedSprite>(g, "whos");
		b.shadow = Obj("shadow", g);
		b.farmSound = b.farmgetSound = Clip("farm");
		b.templeSound = Clip("temple");
		b.crySound = b.crydeathSound = Clip("crystal");
		b.LanternSounnd = Clip("lantern");
		if (kind == BulidingEnum.Farm)
		{
			b.maisui = Enumerable.Range(0, 9).Select(i => Add<tk2dSprite>(g, "maisui" + i).gameObject).ToArray();
			foreach (GameObject sack in b.maisui) sack.SetActive(false);
		}
		if (kind == BulidingEnum.Temple) b.Temple = Cached("TempleUI", TempleUIPrefab);
		if (kind == BulidingEnum.Crystal)
		{
			GameObject model = Obj("model", g);
			b.Cry_animation = model.AddComponent<Animation>();
			model.AddComponent<CharecterAnimationBridge>();
			AnimClip(b.Cry_animation, "Idle", true, (0.3f, "DoCryFind", null), (0.6f, "doAaronAttackBR", null));
			b.Cry_bloodBar = Add<tk2dSprite>(g, "bloodBar");
			b.Cry_bloodValue = Add<tk2dSprite>(b.Cry_bloodBar.gameObject, "bloodValue");
			b.Cry_camerContainer = Obj("camera", g);
			b.Cry_wuqi = Obj("gun", g).AddComponent<AaronWUqi>();
			b.Cry_wuqi.bullet = Fx("AaronBullet", false);
			b.Cry_wuqi.exp1 = b.Cry_wuqi.exp2 = Fx("AaronExp", false);
			b.Cry_wuqi.macball = Obj("macball", b.Cry_wuqi.gameObject);
			g.AddComponent<CrystalScript>();
		}
		return g;
	}

	/// <summary>A Temple's training panel on layer 22, seen by its own camera (the panel takes its taps by ray on that
	/// layer): the three trainees' buttons (zhanghuanBtn under A1, A2, A3), the queue's ten slots, the bar and a close
	/// button. It stands far from the field so that no ray of the field's camera meets it.</summary>
	static GameObject TempleUIPrefab()
	{
		GameObject g = Obj("TempleUI", null, 1000, 0, 0);
		g.layer = 22;
		TempleUI t = g.AddComponent<TempleUI>();
		t.cam = Cam("TempleCamera", g, 3);
		t.cam.transform.localPosition = new Vector3(0, 10, 0);
		t.cam.orthographic = true;
		t.cam.orthographicSize = 1;
		t.cam.cullingMask = 1 << 22;
		t.cct = Obj("cct", g);
		t.closeSound = Clip("close");
		t.jindutiao = Add<UISlider>(t.cct, "jindutiao");
		t.headIco = Add<UISprite>(t.cct, "headIco");
		t.nowmake = Add<NowMake>(t.cct, "NowMake");
		TapBox(Obj("CloseButton", t.cct, 1.3f, 0, 0.5f));
		CharecterEnum[] kinds = { CharecterEnum.Swordsman, CharecterEnum.Cavalry, CharecterEnum.HammerThrower };
		TepUIItem[] items = new TepUIItem[3];
		for (int i = 0; i < 3; i++)
		{
			TepUIItem a = items[i] = Add<TepUIItem>(t.cct, "A" + (i + 1), i - 1f);
			a.charcter = kinds[i];
			a.temUI = t;
			a.labelname = Localized(a.gameObject, "name", "");
			a.lv = Label(a.gameObject, "lv");
			a.needDaomilabel = Label(a.gameObject, "needDaomi");
			a.attack = Label(a.gameObject, "attack");
			a.defense = Label(a.gameObject, "defense");
			a.zhe = Obj("zhe", a.gameObject);
			a.btnclickSound = a.btnerrSound = Clip("Tap");
			GameObject button = TapBox(Obj("zhanghuanBtn", a.gameObject));
			a.btn = button.AddComponent<UIButton>();
			button.AddComponent<zhanghuanBtn>().mainUI = a;
		}
		t.A1 = items[0];
		t.A2 = items[1];
		t.A3 = items[2];
		t.list = Add<TempleListItem>(t.cct, "list");
		t.list.temui = t;
		t.list.items = Enumerable.Range(1, 10).Select(i =>
		{
			TempleItems slot = TapBox(Obj("Items" + i, t.list.gameObject, -1.35f + 0.3f * i, 0, -0.6f)).AddComponent<TempleItems>();
			slot.tem = t;
			slot.headIco = slot.gameObject.AddComponent<UISprite>();
			return slot;
		}).ToList();
		return g;
	}
	static GameObject TapBox(GameObject g)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(0.25f, 2, 0.25f);
		return g;
	}
}
