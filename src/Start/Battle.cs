using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>The battles: their common part, the level scenes and the battle's pop-ups.</summary>
public static partial class Program
{
	/// <summary>How far ahead of the camera rig the field's camera looks: the rig stands back and high (y 65) as a tilted
	/// view would; the stand-in camera looks straight down, so it stands over the ground the tilted view would see.</summary>
	const float CameraReach = 77;

	static partial void RegisterBattle()
	{
		Engine.RegisterScene("1-3", () => BattleCommon(Level13()));
		Engine.RegisterPrefab("UI/Victor", VictorPopup);
		Engine.RegisterPrefab("UI/Lose", LosePopup);
		Engine.RegisterPrefab("UI/DHK", TalkPopup);
		Engine.RegisterPrefab("UI/CFX_SpawnSystem", () => Obj("CFX_SpawnSystem").AddComponent<CFX_SpawnSystem>().gameObject);
	}

	/// <summary>The common part of a battle scene: BulidSense, which instantiates the camera rig (MainCamera with TBPan and
	/// CameraScript, its camera Camera1), the CharecterPiker (the touch's orders, with SelectUIScript's panel), Loading, the
	/// level (levelPrefab: the level script with LevelScript, and GlobaAI where the level uses it) and CoinsUI; then EFFicet
	/// with the effects and soldiers it hands to Global, the close-up cameras, the fog and the ground (layer 8).</summary>
	static void BattleCommon(GameObject levelPrefab)
	{
		BulidSense sense = Obj("BulidSense").AddComponent<BulidSense>();
		sense.MainCamera = Cached("MainCamera", MainCameraRig);
		sense.CharecterPiker = Cached("CharecterPiker", Piker);
		sense.Loading = Cached("Loading", () => LoadingObject().gameObject);
		sense.levelprab = levelPrefab;
		sense.CoinsUI = Cached("CoinsUI", CoinsPanel);

		EFFicet e = Obj("EFFicet").AddComponent<EFFicet>();
		e.jiantou = Cached("jiantou", () => Obj("jiantou").AddComponent<tk2dSprite>().gameObject).GetComponent<tk2dSprite>();
		e.BeHitTextMesh = Cached("BeHitTextMesh", () => Obj("BeHitTextMesh").AddComponent<tk2dTextMesh>().gameObject.AddComponent<BeHitTextMesh>().gameObject);
		e.AddBloodTextMesh = Cached("AddBloodTextMesh", () => Obj("AddBloodTextMesh").AddComponent<tk2dTextMesh>().gameObject.AddComponent<BeHitTextMesh>().gameObject);
		e.CFXM2_Blood = Fx("CFXM2_Blood");
		e.CFXM_Hit_A_Red = Fx("CFXM_Hit_A_Red");
		e.CFXM_Hit_A_RedRandomText = Fx("CFXM_Hit_A_RedRandomText");
		e.CFXM2_BloodBaoji = Fx("CFXM2_BloodBaoji");
		e.CFXM2_EnemyDeathLittle = Fx("CFXM2_EnemyDeathLittle");
		e.CFXM2_PowerAura = Fx("CFXM2_PowerAura");
		e.CFXM2_Born = Fx("CFXM2_Born");
		e.CFXM_SmallExplosion = Fx("CFXM_SmallExplosion");
		e.CFXM_SmallExplosion_text = Fx("CFXM_SmallExplosion_text");
		e.CFXM_ElectricityBall = Fx("CFXM_ElectricityBall", false);
		e.CFXM_ElectricityBolt = Fx("CFXM_ElectricityBolt");
		e.CFXM_ElectricityBolt_Text = Fx("CFXM_ElectricityBolt_Text");
		e.CFXM_Slash = Fx("CFXM_Slash");
		e.CFXM_Slash_Text = Fx("CFXM_Slash_Text");
		e.AddBlood = Fx("AddBlood");
		e.baijiText = Fx("baijiText");
		e.Hammerwuqi = Cached("Hammerwuqi", () => Obj("Hammerwuqi").AddComponent<Hammerwuqi>().gameObject);
		e.fireBallBase = Cached("fireBallBase", () =>
		{
			fireBallBase f = Obj("fireBallBase").AddComponent<fireBallBase>();
			f.p = f.gameObject.AddComponent<ParticleSystem>();
			return f.gameObject;
		});
		e.Swordsman = UnitPrefab(CharecterEnum.Swordsman);
		e.Cavalry = UnitPrefab(CharecterEnum.Cavalry);
		e.HammerThrower = UnitPrefab(CharecterEnum.HammerThrower);

		// The close-up of the picked unit (its layer 19) and the camera of the order marker's icons.
		Cam("huazhonghuaCamera", null, 2).gameObject.AddComponent<huazhonghuaCamera>().camera.cullingMask = 1 << 19;
		Cam("CHarcterCamera", null, 2).cullingMask = 1 << 17;
		Obj("FogOfWar").AddComponent<FogOfWar>();
		GameObject ground = Obj("Ground", null, 0, -0.5f, 0);
		ground.layer = 8;
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
	}

	/// <summary>A level's own object: the level script T, with LevelScript's camera limits (the rig's x and z) and, when
	/// asked, GlobaAI; its rally areas are boxes on layer 2 (no ray looks for them).</summary>
	static T LevelObject<T>(string level, Vector2 low, Vector2 high, bool globalAI, out List<BoxCollider> rally, params Vector3[] rallyAreas) where T : Component
	{
		GameObject g = Obj(level);
		T script = g.AddComponent<T>();
		LevelScript l = g.AddComponent<LevelScript>();
		l.lowposition = new Vector3(low.x, 65, low.y);
		l.highposition = new Vector3(high.x, 65, high.y);
		if (globalAI) g.AddComponent<GlobaAI>();
		rally = rallyAreas.Select((p, i) =>
		{
			BoxCollider box = Obj("RallyPoint" + i, g, p.x, 0, p.z).AddComponent<BoxCollider>();
			box.gameObject.layer = 2;
			box.isTrigger = true;
			box.size = new Vector3(8, 2, 8);
			return box;
		}).ToList();
		return script;
	}
	/// <summary>A level script T (with LevelObject's camera limits, GlobaAI and rally areas) and what its fields name, where it
	/// has them: the heroes, the monsters, the farm, the temple and the crystal, the rally areas.</summary>
	static T LevelWith<T>(string level, Vector2 low, Vector2 high, bool globalAI, params Vector3[] rallyAreas) where T : Component
	{
		T s = LevelObject<T>(level, low, high, globalAI, out List<BoxCollider> rally, rallyAreas);
		void Set(string field, object value) { typeof(T).GetField(field)?.SetValue(s, value); }
		Set("NowLevel", level);
		Set("RallyPoint", rally);
		foreach (CharecterEnum hero in new[] { CharecterEnum.Avery, CharecterEnum.Jessie, CharecterEnum.Aaron }) Set(hero.ToString(), Hero(hero));
		foreach (CharecterEnum foe in new[] { CharecterEnum.EN1, CharecterEnum.EN2, CharecterEnum.EN3, CharecterEnum.EN4, CharecterEnum.EN5, CharecterEnum.EN6 }) Set(foe.ToString(), UnitPrefab(foe));
		Set("EN1boss2", UnitPrefab(CharecterEnum.EN1Boss2));
		Set("Temple", BuildingPrefab(BulidingEnum.Temple));
		Set("Farm", BuildingPrefab(BulidingEnum.Farm));
		Set("Crystal", BuildingPrefab(BulidingEnum.Crystal));
		return s;
	}
	static CharecterBaseScript Hero(CharecterEnum kind) { return UnitPrefab(kind).GetComponent<CharecterBaseScript>(); }

	/// <summary>Level 1-3: the map's monsters (Global.Monsters) around farms and two temples; won when none is left.</summary>
	static GameObject Level13()
	{
		return Cached("level 1-3", () =>
		{
			storyLine1_3 s = LevelObject<storyLine1_3>("1-3", new Vector2(-45, -105), new Vector2(55, -20), true, out List<BoxCollider> rally, new Vector3(30, 0, -2), new Vector3(58, 0, 2));
			s.RallyPoint = rally;
			s.NowLevel = "1-3";
			s.Avery = Hero(CharecterEnum.Avery);
			s.Jessie = Hero(CharecterEnum.Jessie);
			s.Aaron = Hero(CharecterEnum.Aaron);
			s.en1 = UnitPrefab(CharecterEnum.EN1);
			s.en2 = UnitPrefab(CharecterEnum.EN2);
			s.EN1boss2 = UnitPrefab(CharecterEnum.EN1Boss2);
			s.EN4 = UnitPrefab(CharecterEnum.EN4);
			s.EN5 = UnitPrefab(CharecterEnum.EN5);
			s.Temple = BuildingPrefab(BulidingEnum.Temple);
			s.Farm = BuildingPrefab(BulidingEnum.Farm);
			return s.gameObject;
		});
	}

	/// <summary>The camera rig: TBPan first (its Start takes the place the level gives, before CameraScript's slide-in
	/// moves the rig), CameraScript with its sounds and music, and the field's camera Camera1.</summary>
	static GameObject MainCameraRig()
	{
		GameObject g = Obj("MainCamera");
		g.AddComponent<TBPan>();
		CameraScript c = g.AddComponent<CameraScript>();
		g.AddComponent<AudioSource>().clip = Clip("battle");
		c.cam = Cam("Camera1", g);
		c.cam.tag = "MainCamera";
		c.cam.transform.localPosition = new Vector3(0, 0, CameraReach);
		c.sorwdSound = Clips("sword", 2);
		c.heavyswordSound = Clips("heavysword", 2);
		c.HMsSound = Clips("hammer", 2);
		c.EN1_2_DeathSound = Clips("EN1Death", 2);
		c.SwordsManDeathSound = Clips("SwordsmanDeath", 2);
		c.CavalryDeathSound = Clips("CavalryDeath", 2);
		c.HammerThrowerDeathSound = Clips("HammerThrowerDeath", 2);
		c.HammerThrowerHitSound = Clips("HammerThrowerHit", 2);
		c.En3_light_Sound = Clip("EN3Light");
		c.EN3_DeathSound = Clip("EN3Death");
		c.AveryDeathSound = Clip("AveryDeath");
		c.AaronDeathSound = Clip("AaronDeath");
		c.JessieDeathSound = Clip("JessieDeath");
		c.AssistDoneSound = Clip("AssistDone");
		c.AveryLaughSound = Clip("AveryLaugh");
		c.AaronLaughSound = Clip("AaronLaugh");
		c.JessieLaughSound = Clip("JessieLaugh");
		c.EN5Death = Clip("EN5Death");
		c.EN5Attack = Clip("EN5Attack");
		c.battleMusic = Clip("boss");
		return g;
	}

	/// <summary>The touch's orders: CharecterPiker with the range rings, the order marker (goScript and its icons), the
	/// order line (GoLine) and SelectUIScript's panel of the picked unit or building.</summary>
	static GameObject Piker()
	{
		GameObject g = Obj("CharecterPiker");
		CharecterPiker p = g.AddComponent<CharecterPiker>();
		p.pikerStart = Cached("Selct", () => Ring("Selct"));
		p.pikerStartDeArea = Cached("SelctDE", () => Ring("SelctDE"));
		p.pikerGo = Cached("pikerGo", Marker);
		p.goline = Cached("GoLine", () => Obj("GoLine").AddComponent<LineRenderer>().gameObject.AddComponent<GoLine>().gameObject).GetComponent<GoLine>();
		p.goway = Add<LineRenderer>(g, "GoWay").gameObject.AddComponent<GoWay>();
		p.runSound = p.fightSound = p.attackSound = p.yiqunAttackSound = Clip("order");
		p.OccupySound = p.Occupy_doneSound = p.AssistSound = p.sp = Clip("occupy");

		UICamera ui = UIRoot("SelectUI Root", "UI", 2, g);
		SelectUIScript s = p.selectUI = Obj("SelectUI", ui.gameObject).AddComponent<SelectUIScript>();
		s.maincamera = ui.camera;
		s.flagcube = Obj("flagcube", s.gameObject).transform;
		s.uiac = s.gameObject.AddComponent<UIAnchor>();
		s.nameLabelUILocalize = Localized(s.gameObject, "name", "");
		s.ChacterContent = Obj("ChacterContent", s.gameObject);
		s.BulidContent = Obj("BulidContent", s.gameObject);
		s.bulidTipsLabelUILocalize = Localized(s.BulidContent, "tips", "");
		s.Lv = Label(s.ChacterContent, "Lv");
		s.HP = Label(s.ChacterContent, "HP");
		s.HPBar = Add<UISlider>(s.ChacterContent, "HPBar");
		s.bloodBarColor = Add<UISprite>(s.ChacterContent, "bloodBar");
		s.ExpContent = Obj("ExpContent", s.ChacterContent);
		s.ExpBar = Add<UISlider>(s.ExpContent, "ExpBar");
		s.AttackContent = Obj("AttackContent", s.ChacterContent);
		s.attackValue = Label(s.AttackContent, "attack");
		s.DefenseContent = Obj("DefenseContent", s.ChacterContent);
		s.defenseValue = Label(s.DefenseContent, "defense");
		return g;
	}
	static GameObject Ring(string name)
	{
		GameObject g = Obj(name);
		g.AddComponent<Projector>();
		g.AddComponent<selct>();
		return g;
	}
	/// <summary>The order marker: goScript, with an icon for each order under its container, and its flames.</summary>
	static GameObject Marker()
	{
		GameObject g = Obj("pikerGo");
		g.AddComponent<tk2dSprite>();
		goScript s = g.AddComponent<goScript>();
		s.container = Obj("container", g);
		GameObject Icon(string name) { return Add<tk2dSprite>(s.container, name).gameObject; }
		s.horse = Icon("horse");
		s.stop = Icon("stop");
		s.follow = Icon("follow");
		s.attack = Icon("attack");
		s.occupy = Icon("occupy");
		s.Assist = Icon("Assist");
		s.RallyPoint = Icon("RallyPoint");
		s.heal = Icon("heal");
		s.lockObj = Icon("lock");
		s.flam0 = Add<ParticleSystem>(g, "flam0");
		s.flam1 = Add<ParticleSystem>(g, "flam1");
		s.flam2 = Add<ParticleSystem>(g, "flam2");
		s.flam3 = Add<ParticleSystem>(g, "flam3");
		s.flam4 = Add<ParticleSystem>(g, "flam4");
		s.sd = s.sd1 = Clip("lock");
		return g;
	}

	/// <summary>The battle's counters: the player's rice (Daomi) and coins, and the lanterns of both sides.</summary>
	static GameObject CoinsPanel()
	{
		UICamera ui = UIRoot("CoinsUI", "UI", 1);
		CoinsUI c = ui.gameObject.AddComponent<CoinsUI>();
		c.maincamera = ui.camera;
		c.daomiContent = Obj("daomiContent", ui.gameObject);
		c.maisuiLabel = Label(c.daomiContent, "maisui", "0");
		c.coinsLabel = Label(ui.gameObject, "coins");
		c.coinsLabel.gameObject.AddComponent<CoinsCountlabel>();
		LanternContent l = Add<LanternContent>(ui.gameObject, "LanternContent");
		// CoinsUI hides the counters' content at the start; LanternContent itself keeps running (the contest's clock)
		// and shows it when the level asks.
		c.LanternContent = l.content = Obj("content", l.gameObject);
		l.greenLabel = Label(l.content, "green");
		l.greenBar = Add<UISprite>(l.content, "greenBar");
		l.redLabel = Label(l.content, "red");
		l.redBar = Add<UISprite>(l.content, "redBar");
		l.LanternTimelabel = Label(l.gameObject, "LanternTime");
		return ui.gameObject;
	}

	/// <summary>UI/Victor: each hero's level, bar and gained experience, the coins, up to five items, and the close
	/// button (btn) that goes back to the map.</summary>
	static GameObject VictorPopup()
	{
		UICamera ui = UIRoot("Victor", "UI", 6);
		ui.gameObject.AddComponent<AudioSource>();
		Victor v = ui.gameObject.AddComponent<Victor>();
		v.MainContent = Obj("MainContent", ui.gameObject);
		foreach (string hero in new[] { "Avery", "Jessie", "Aaron" })
		{
			GameObject h = Obj(hero, v.MainContent);
			typeof(Victor).GetField(hero + "ExpBar").SetValue(v, Add<UISlider>(h, "ExpBar"));
			typeof(Victor).GetField(hero + "Lvlabel").SetValue(v, Label(h, "Lv"));
			typeof(Victor).GetField(hero + "ExpPret").SetValue(v, Label(h, "ExpPret"));
			typeof(Victor).GetField(hero + "AddExpLabel").SetValue(v, Label(h, "AddExp"));
		}
		v.MoneyContent = Obj("MoneyContent", v.MainContent);
		v.Moneylabel = Label(v.MoneyContent, "Money");
		v.coninsSource = v.MoneyContent.AddComponent<AudioSource>();
		for (int i = 1; i <= 5; i++)
		{
			GameObject item = Obj("item" + i, v.MainContent);
			typeof(Victor).GetField("item" + i).SetValue(v, item);
			typeof(Victor).GetField("item" + i + "Icol").SetValue(v, Add<UISprite>(item, "icon"));
			item.SetActive(false);
		}
		v.increasExpSound = v.conisSound = v.appearSound = Clip("victor");
		v.levelUpEff = v.boom = Fx("levelUp", false);
		btn close = Button<btn>(v.MainContent, "closeBtn");
		close.v = v;
		v.closeBtn = close.gameObject;
		Localized(close.gameObject, "Label", "Close");
		return ui.gameObject;
	}

	/// <summary>UI/Lose, with its button (loseBtn) back to the map.</summary>
	static GameObject LosePopup()
	{
		UICamera ui = UIRoot("Lose", "UI", 6);
		ui.gameObject.AddComponent<AudioSource>();
		Lose l = ui.gameObject.AddComponent<Lose>();
		l.MainContent = Obj("MainContent", ui.gameObject);
		Button<loseBtn>(l.MainContent, "loseBtn").l = l;
		return ui.gameObject;
	}

	/// <summary>UI/DHK, the dialogue box of the levels that talk: the portrait, the name and the line, on its own UI camera.</summary>
	static GameObject TalkPopup()
	{
		UICamera ui = UIRoot("DHK", "UI", 7);
		duihuakuang d = ui.gameObject.AddComponent<duihuakuang>();
		d.sf = d.uic = ui;
		d.MainContent = Obj("MainContent", ui.gameObject);
		d.headIco = Add<UISprite>(d.MainContent, "headIco");
		d.nameLocalize = Localized(d.MainContent, "name", "");
		d.contentLabel = Label(d.MainContent, "content");
		d.contentLocalize = d.contentLabel.gameObject.AddComponent<UILocalize>();
		d.dhkshow = d.clk = Clip("dhk");
		d.SoundAvery = Clips("Avery", 9);
		d.SoundJessie = Clips("Jessie", 9);
		d.SoundAaron = Clips("Aaron", 9);
		d.SoundEN = Clips("EN", 9);
		return ui.gameObject;
	}
}
