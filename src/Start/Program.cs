using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>
/// The start: registers the scenes and prefabs, built in code in their plainest form (only the objects that the scripts
/// look up, are handed or need), loads the scene "index" and runs the device's command loop on standard input.
/// </summary>
public static partial class Program
{
	public static void Main(string[] args)
	{
		Register();
		Engine.LoadNow("index");
		Device.Run(Console.In);
	}

	public static void Register()
	{
		Engine.RegisterScene("index", IndexScene);
		Engine.RegisterScene("loadingSense", LoadingScene);
		Engine.RegisterScene("upgrade", UpgradeScene);
		RegisterShop();
		RegisterBattle();
		RegisterTutorial();
		RegisterChapter1();
		RegisterChapter2();
		RegisterChapter3();
	}
	/// <summary>The first level, the tutorial 1-1.</summary>
	static partial void RegisterTutorial();
	/// <summary>The other levels of chapter 1 (1-2A, 1-4, 1-5, 1-8).</summary>
	static partial void RegisterChapter1();
	/// <summary>The levels of chapter 2 (2-1 ... 2-8).</summary>
	static partial void RegisterChapter2();
	/// <summary>The levels of chapter 3 (3-1 ... 3-8) and the ending, scene "continu".</summary>
	static partial void RegisterChapter3();
	/// <summary>The pop-ups of the bag, the store and the coin shop (Resources paths UI/...).</summary>
	static partial void RegisterShop();
	/// <summary>The battle levels' scenes and their prefabs (UI/Victor, UI/Lose, UI/DHK, UI/CFX_SpawnSystem).</summary>
	static partial void RegisterBattle();

	// ---- building blocks ----
	static readonly int uiLayer = LayerMask.NameToLayer("UI");

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.parent = parent.transform;
			g.layer = parent.layer;
		}
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static T Add<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}
	/// <summary>A clickable widget: a collider for NGUI's touch, and the script that takes the click.</summary>
	static T Button<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
	{
		GameObject g = Obj(name, parent, x, y);
		g.AddComponent<BoxCollider>();
		return g.AddComponent<T>();
	}
	static UILabel Label(GameObject parent, string name, string text = "", float x = 0, float y = 0)
	{
		UILabel l = Add<UILabel>(parent, name, x, y);
		l.text = text;
		return l;
	}
	/// <summary>A localized label: the key stands for its text.</summary>
	static UILocalize Localized(GameObject parent, string name, string key, float x = 0, float y = 0)
	{
		UILocalize l = Label(parent, name, "", x, y).gameObject.AddComponent<UILocalize>();
		l.key = key;
		return l;
	}
	/// <summary>An NGUI root: an orthographic camera with its UICamera, seeing only its own layer.</summary>
	static UICamera UIRoot(string name, string layer, float depth, GameObject parent = null)
	{
		GameObject g = Obj(name, parent);
		g.layer = LayerMask.NameToLayer(layer);
		Camera c = g.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = 1;
		c.depth = depth;
		c.cullingMask = 1 << g.layer;
		UICamera u = g.AddComponent<UICamera>();
		u.eventReceiverMask = 1 << g.layer;
		return u;
	}
	static Camera Cam(string name, GameObject parent = null, float depth = 0)
	{
		Camera c = Obj(name, parent).AddComponent<Camera>();
		c.depth = depth;
		return c;
	}
	static AudioClip Clip(string name) { return (AudioClip)Resources.Load("Sound/" + name); }
	/// <summary>The loading cover every scene has: Loading with its picture, and the music of the index and the map.</summary>
	static Loading LoadingObject()
	{
		Loading l = Obj("Loading").AddComponent<Loading>();
		l.loadpic = Add<GUITexture>(l.gameObject, "loadpic");
		l.indexmusic = Clip("index");
		l.upgrademusic = Clip("upgrade");
		return l;
	}

	// ---- scene "index": the title ----
	static void IndexScene()
	{
		GameObject dbm = Obj("DBM");
		dbm.AddComponent<SimpleSQL.SimpleSQLManager>();
		Obj("IndexGreatUUID").AddComponent<IndexGreatUUID>().dbm = dbm;

		indexSense sense = Obj("index").AddComponent<indexSense>();
		sense.ze = Add<GUITexture>(sense.gameObject, "ze");
		sense.bgsound = Engine.Prefab(() =>
		{
			GameObject g = Obj("Bgsound");
			g.AddComponent<AudioSource>().loop = true;
			g.AddComponent<Bgsound>();
			return g;
		});
		Loading loading = LoadingObject();

		Camera main = Cam("Main Camera");
		main.tag = "MainCamera";
		GameObject rigTop = Obj("CameraTop");
		GameObject rigCharacter = Obj("CameraCharacter");
		GameObject guize = Obj("guize");
		guize.AddComponent<GUITexture>();
		guize.SetActive(false);

		UICamera ui = UIRoot("UI Root", "UI", 1);
		testBtn start = Button<testBtn>(ui.gameObject, "StartBtn");
		start.loading = loading;
		start.maincam = main;
		start.camtop = Cam("camtop", rigTop);
		start.camfoot = Cam("camfoot", rigTop);
		start.chcter = Cam("chcter", rigCharacter);
		start.charcter = Add<UISprite>(ui.gameObject, "charcter");
		start.guize = guize.GetComponent<GUITexture>();
		Localized(start.gameObject, "Label", "Start");
		xumushow intro = Obj("xumu", ui.gameObject).AddComponent<xumushow>();
		intro.t1 = Localized(intro.gameObject, "t1", "xumu1").gameObject;
		intro.t2 = Localized(intro.gameObject, "t2", "xumu2").gameObject;
		intro.t3 = Localized(intro.gameObject, "t3", "xumu3").gameObject;
		intro.gameObject.SetActive(false);
		start.xumu = intro.gameObject;

		OptinsBtn options = Button<OptinsBtn>(ui.gameObject, "OptinsBtn");
		Localized(options.gameObject, "Label", "Options");
		options.opt = Engine.Prefab(OptionsPopup);
		Localized(Button<MoreBtn>(ui.gameObject, "MoreBtn").gameObject, "Label", "More");
		Add<noads>(ui.gameObject, "noads").gameObject.AddComponent<UISprite>().spriteName = "noads";
		Add<UILabel>(ui.gameObject, "versionText").gameObject.AddComponent<versionText>();
	}

	/// <summary>The options pop-up: the music and sound checkboxes and a close button, on its own UI camera.</summary>
	static GameObject OptionsPopup()
	{
		UICamera ui = UIRoot("OptionsTit", "Tit", 5);
		OptionsTit tit = ui.gameObject.AddComponent<OptionsTit>();
		tit.uic = ui;
		tit.pn = Obj("pn", ui.gameObject);
		tit.musicbox = Button<UICheckbox>(tit.pn, "music");
		tit.musicbox.gameObject.AddComponent<CheckBoxOpt>().type = 0;
		Localized(tit.musicbox.gameObject, "Label", "Music");
		tit.soundbox = Button<UICheckbox>(tit.pn, "sound");
		tit.soundbox.gameObject.AddComponent<CheckBoxOpt>().type = 1;
		Localized(tit.soundbox.gameObject, "Label", "Sound");
		Button<CloseBtn>(tit.pn, "CloseBtn").messageObj = ui.gameObject;
		return ui.gameObject;
	}

	// ---- scene "loadingSense": passes on to the scene asked for ----
	static void LoadingScene()
	{
		Cam("Main Camera").tag = "MainCamera";
		loadingSense l = Obj("loadingSense").AddComponent<loadingSense>();
		l.loadingtext = Localized(l.gameObject, "loadingtext", "loading1");
	}
}
