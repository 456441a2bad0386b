/*
 * Builds the world-map scene: a blurred main camera, a wide ground collider for tap raycasts, and
 * a controlScript holding Avery, the encounter pop-up prefab, three monster prefabs and one
 * box-collider object per map level. It also lays out 45 treasure chests and a UI root whose six
 * right-hand buttons reach the controlScript and equipment panel. EncounterPopup builds the prefab
 * that controlScript instantiates when Avery reaches an enemy.
 */
using StandIn;
using UnityEngine;

public static partial class Program
{
	/// <summary>The map's enemies: each is named after the level it leads to, and shows from the LevelUnlock of its chapter.</summary>
	static readonly string[] mapLevels = { "1-1", "1-2A", "1-3", "1-4", "1-5", "1-8", "2-1", "2-2", "2-3", "2-4", "2-8", "3-1", "3-2", "3-3", "3-4", "3-5", "3-6", "3-8" };

	// ---- scene "upgrade": the world map, and the hub whose right-hand buttons open the panels ----
	static void UpgradeScene()
	{
		Camera camera = Cam("Camera1", Obj("MapCamera"));
		camera.tag = "MainCamera";
		camera.gameObject.AddComponent<BlurEffect>();
		LoadingObject();
		GameObject ground = Obj("Ground", null, 0, 2.75f, 0);
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);

		controlScript con = Obj("controlScript").AddComponent<controlScript>();
		con.cam = camera;
		// The layer index becomes a one-bit mask, so controlScript's raycast hits only the ground.
		con.ground = 1 << ground.layer;
		con.Avery = ((GameObject)Object.Instantiate(UnitPrefab(CharecterEnum.Avery))).GetComponent<CharecterBaseScript>();
		con.encounter = Engine.Prefab(EncounterPopup);
		con.monsters = new[] { UnitPrefab(CharecterEnum.EN1), UnitPrefab(CharecterEnum.EN2), UnitPrefab(CharecterEnum.EN3) };
		con.enemies = new GameObject[mapLevels.Length];
		con.unlockAt = new int[mapLevels.Length];
		for (int i = 0; i < mapLevels.Length; i++)
		{
			// Enemies sit 12 apart along x from -16 and alternate between two z rows: i=0 at (-16,
			// -11.5), i=1 at (-4, -5.5).
			GameObject e = Obj(mapLevels[i], null, -16 + 12 * i, 3.25f, -11.5f + (i % 2) * 6);
			e.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			con.enemies[i] = e;
			// The first level shows at once; other chapter-1 levels need LevelUnlock 1, chapter 2
			// needs 3, any later chapter needs 4, so "2-3" appears once LevelUnlock reaches 3.
			con.unlockAt[i] = i == 0 ? 0 : mapLevels[i][0] == '1' ? 1 : mapLevels[i][0] == '2' ? 3 : 4;
		}
		for (int i = 0; i < 45; i++)
		{
			// Nine chests per row, 8 apart from x -40, each row 8 further down z; chest 10 lands
			// at (-32, -38).
			Treasure_Chest chest = Obj("Treasure_Chest" + i, null, -40 + 8 * (i % 9), 3.25f, -30 - 8 * (i / 9)).AddComponent<Treasure_Chest>();
			BoxCollider box = chest.gameObject.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(2, 2, 2);
			chest.TreasureNo = i;
			chest.INO = -1;
			chest.colorFlag = i % 3;
			chest.err = Clip("err");
			chest.pickup = Clip("pickup");
		}
		con.walkHand = Obj("upshoushi3");

		UICamera ui = UIRoot("UI Root", "UI", 1, Obj("UI"));
		RightButtnScript right = Obj("RightButtnScript", ui.gameObject).AddComponent<RightButtnScript>();
		right.maincamera = ui.camera;
		right.cons = con;
		right.MainContent = Obj("MainContent", right.gameObject);
		right.homeContent = Obj("homeContent", right.gameObject);
		for (int flag = 1; flag <= 6; flag++)
		{
			// Each button sits one unit lower than the last, by its flag.
			RightBtns b = Button<RightBtns>(right.MainContent, "RightBtns" + flag, 0, -flag);
			b.flag = flag;
			b.rtb = right;
		}
		right.equeandshop = EquipmentPanel(con);
		right.shenbin = ShenBinPrefab();
		con.walkHand.AddComponent<upshoushi3>().con = con;
	}

	/// <summary>The encounter pop-up, its camera named ENEMYCamera as the equipment panel looks it up: the monsters' level and
	/// gold, and the two buttons, flee (0) and fight (1).</summary>
	static GameObject EncounterPopup()
	{
		UICamera ui = UIRoot("ENEMYCamera", "Encounter", 4, Obj("ENEMY"));
		ENEMIESENCOUNTEREDScript en = ui.gameObject.AddComponent<ENEMIESENCOUNTEREDScript>();
		en.uic = ui;
		en.pn = Obj("pn", ui.gameObject);
		en.mlv = Label(en.pn, "mlv");
		en.glv = Label(en.pn, "glv");
		en.bossormonster = Localized(en.pn, "bossormonster", "EnemuesEncountered");
		en.cons = Clip("cons");
		string[] names = { "flee", "fight" };
		for (int flag = 0; flag < 2; flag++)
		{
			ButtonTaoOrFight b = Button<ButtonTaoOrFight>(en.pn, names[flag]);
			b.flag = flag;
			b.en = en;
		}
		// Returns the UI camera's parent, the object that holds the whole pop-up.
		return ui.transform.parent.gameObject;
	}
}
