using System;
using StandIn;
using UnityEngine;

/// <summary>The equipment, bag and store panel of the scene "upgrade", the ShenBin panel, and the pop-ups they open.</summary>
public static partial class Program
{
	/// <summary>ItemSlot finds the cell under the pointer by a ray on this layer.</summary>
	const int slotLayer = 18;
	static UIAtlas itemAtlas;
	/// <summary>The icons' sprite sheet: one sprite per item, named after it (the scripts use that name when the sheet has
	/// no sprite for the item's name and colour).</summary>
	static UIAtlas ItemAtlas
	{
		get
		{
			if (itemAtlas == null)
			{
				itemAtlas = Engine.Prefab(() => Obj("ItemAtlas")).AddComponent<UIAtlas>();
				itemAtlas.spriteNames.AddRange(Enum.GetNames(typeof(Item_Enmum)));
			}
			return itemAtlas;
		}
	}

	/// <summary>An item cell (bag, store or hero gear): a button with its collider on the slot layer, and its icon.</summary>
	static ItemSlot Slot(GameObject parent, string name, ItemSlotEnum from, float x = 0, float y = 0)
	{
		GameObject g = Obj(name, parent, x, y);
		g.layer = slotLayer;
		g.AddComponent<BoxCollider>();
		g.AddComponent<UIButton>();
		ItemSlot s = g.AddComponent<ItemSlot>();
		s.from = from;
		s.icon = Add<UISprite>(g, "icon");
		s.icon.atlas = ItemAtlas;
		return s;
	}

	/// <summary>The equipment, bag and store panel `main` of the scene "upgrade", hidden until a right-hand button opens it.
	/// Its camera is the "UICamera" that ItemSlot casts from, under "EquipmentAndShop" as the shops expect.</summary>
	static main EquipmentPanel(controlScript con)
	{
		UICamera ui = UIRoot("UICamera", "EquipmentAndShop", -1, Obj("EquipmentAndShop"));
		ui.camera.cullingMask |= 1 << slotLayer;
		ui.eventReceiverMask |= 1 << slotLayer;
		ui.enabled = false;
		main m = ui.gameObject.AddComponent<main>();
		m.uic = ui;
		m.con = con;
		m.uipan = ui.gameObject.AddComponent<UIPanel>();
		GameObject plane = Obj("Anchor", ui.gameObject);
		GameObject pn = m.pn = Obj("pn", plane);
		GameObject scroll = m.Scrollcontent = Obj("Scrollcontent", pn);

		// The heroes: their previews, stats, buttons and gear cells; main slides the strip to x 444 while open, so they sit at
		// -441 (Head shows the chosen hero's preview where it lands right of x -0.5).
		Head head = m._head = Obj("Head", scroll, -441).AddComponent<Head>();
		head._main = m;
		HeroTextContent info = Obj("HeroTextContent", head.gameObject, -300, 100).AddComponent<HeroTextContent>();
		info.name = Localized(info.gameObject, "name", "");
		info.lv = Label(info.gameObject, "lv");
		info.expsider = Add<UISlider>(info.gameObject, "expsider");
		info.exp = Label(info.gameObject, "exp");
		info.hp = Label(info.gameObject, "hp");
		info.atk = Label(info.gameObject, "atk");
		info.def = Label(info.gameObject, "def");
		info.cri = Label(info.gameObject, "cri");
		HeroSetBorder border = Add<UISprite>(head.gameObject, "HeroBorder").gameObject.AddComponent<HeroSetBorder>();
		GameObject appear = Engine.Prefab(() => Obj("ss"));
		string[] heroes = { "Avery", "Jessie", "Aaron" };
		HeadBtn[] btns = new HeadBtn[3];
		GameObject[] shows = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			HeroItemShow h = Obj(heroes[i], head.gameObject).AddComponent<HeroItemShow>();
			h.Chartcer = (CharecterEnum)Enum.Parse(typeof(CharecterEnum), heroes[i]);
			h.heroinfo = info;
			h.clothContainer = Obj("cloth", h.gameObject);
			h.wuqiContainerLeft = Obj("wuqi", h.gameObject);
			h.gameObject.AddComponent<charcterEnable>().ss = appear;
			h.gameObject.SetActive(false);
			shows[i] = h.gameObject;
			HeadBtn b = btns[i] = Button<HeadBtn>(head.gameObject, "HeadBtn" + (i + 1), -300 + 100 * i, 300);
			b.flag = i + 1;
			b._head = head;
			b.HeroBorder = border;
			b.A = b.gameObject.AddComponent<Animation>();
			b.eye = Obj("eye", b.gameObject);
			b.eye.SetActive(false);
		}
		head.C1 = btns[0]; head.C2 = btns[1]; head.C3 = btns[2];
		head.Avery = shows[0]; head.Jessie = shows[1]; head.Aaron = shows[2];
		string[] gear = { "WeaponSlot", "ClothSlot", "JewSlot", "ringLeftSlot", "ringRightSlot" };
		string[] lit = { "heroweaponbg", "heroclothbg", "heroheadbg", "herojewlbg", "herojewrbg" };
		ItemSlot[] cells = new ItemSlot[5];
		GameObject[] bg = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			cells[i] = Slot(head.gameObject, gear[i], ItemSlotEnum.Hero, 40 + 100 * i, 200);
			bg[i] = Add<UISprite>(cells[i].gameObject, lit[i]).gameObject;
			bg[i].SetActive(false);
		}
		head.Weapon_slot = cells[0]; head.Cloth_slot = cells[1]; head.Head_slot = cells[2]; head.RingLeft = cells[3]; head.RingRight = cells[4];

		// The store, in the same strip; its cells, the gear cells and the bag's lie in rows apart, so a drop finds one cell.
		StoreContent store = Obj("StoreContent", scroll, -441, 150).AddComponent<StoreContent>();
		store.gameObject.layer = slotLayer;
		store.template = Engine.Prefab(() => Slot(null, "StoreSlot", ItemSlotEnum.Store).gameObject);
		store.maxItemCount = 12;
		store.maxRows = 3;
		Button<RefreashBtn>(scroll, "RefreashBtn", -441, 200).store = store.gameObject;

		// The bag: three pages of 15 cells (three columns of five), their page buttons and locks.
		PackageContent pc = m.packContent = Obj("PackageContent", pn, 0, -300).AddComponent<PackageContent>();
		pc.heroweaponbg = bg[0]; pc.heroclothbg = bg[1]; pc.heroheadbg = bg[2]; pc.herojewlbg = bg[3]; pc.herojewrbg = bg[4];
		PackageStorage storage = Obj("PackageStorage", pc.gameObject).AddComponent<PackageStorage>();
		storage.gameObject.layer = slotLayer;
		storage.template = Engine.Prefab(() => Slot(null, "ItemSlot", ItemSlotEnum.Pack).gameObject);
		storage.maxItemCount = 45;
		storage.maxRows = 5;
		storage.maxColumns = 9;
		storage.spacing = 136;
		pc.list = storage.gameObject;
		UIButton[] pages = new UIButton[3];
		for (int i = 0; i < 3; i++)
		{
			PackageBtn p = Button<PackageBtn>(pc.gameObject, "PackageBtn" + (i + 1), -150 + 150 * i, 180);
			p.flag = i + 1;
			p.pk = pc;
			p.gameObject.AddComponent<UISprite>().spriteName = new string('I', i + 1);
			pages[i] = p.gameObject.AddComponent<UIButton>();
		}
		pc.I = pages[0]; pc.II = pages[1]; pc.III = pages[2];
		pc.IIz = pc.II.GetComponent<UISprite>();
		pc.IIIz = pc.III.GetComponent<UISprite>();
		pc.IIlock = Add<UISprite>(pc.II.gameObject, "lock").gameObject;
		pc.IIIlock = Add<UISprite>(pc.III.gameObject, "lock").gameObject;

		// The selected item's details and its buy/sell button; the frames that mark the selected and the hovered cell.
		TextContent tc = m._TextContent = Obj("TextContent", pn, 330, 0).AddComponent<TextContent>();
		tc.cont = Obj("cont", tc.gameObject);
		tc.cont.AddComponent<UIPanel>();
		tc.uitable = Add<UITable>(tc.cont, "uitable");
		GameObject rows = tc.uitable.gameObject;
		tc.itemnameEare = Add<UITable>(rows, "itemnameEare");
		tc.itemName = Localized(tc.itemnameEare.gameObject, "itemName", "");
		tc.itemLv = Label(tc.itemnameEare.gameObject, "itemLv");
		tc.txt = Localized(rows, "txt", "");
		tc._attack = Label((tc.attackTB = Add<UITable>(rows, "attackTB")).gameObject, "_attack");
		tc._damage = Label((tc.damageTB = Add<UITable>(rows, "damageTB")).gameObject, "_damage");
		tc.damageTxt = Localized(tc.damageTB.gameObject, "damageTxt", "Damage");
		tc._defense = Label((tc.defenseTB = Add<UITable>(rows, "defenseTB")).gameObject, "_defense");
		tc._speedVal = Label((tc.speedTB = Add<UITable>(rows, "speedTB")).gameObject, "_speedVal");
		tc._HP = Label((tc.HPTB = Add<UITable>(rows, "HPTB")).gameObject, "_HP");
		tc._Hitdistance = Label((tc.HitdistanceTB = Add<UITable>(rows, "HitdistanceTB")).gameObject, "_Hitdistance");
		tc._Hitspeed = Label((tc.HitspeedTB = Add<UITable>(rows, "HitspeedTB")).gameObject, "_Hitspeed");
		tc._critical = Label((tc.criticalTB = Add<UITable>(rows, "criticalTB")).gameObject, "_critical");
		tc.whosMain = Add<UIGrid>(tc.cont, "whosMain");
		tc.averyico = Add<UISprite>(tc.whosMain.gameObject, "averyico").gameObject;
		tc.jesseiico = Add<UISprite>(tc.whosMain.gameObject, "jesseiico").gameObject;
		tc.aaronico = Add<UISprite>(tc.whosMain.gameObject, "aaronico").gameObject;
		tc.rightcon = Obj("rightcon", tc.gameObject);
		tc.rightGD = Add<UIGrid>(tc.rightcon, "rightGD");
		tc.ATKVAL = Label(tc.attackContent = Obj("attackContent", tc.rightGD.gameObject), "ATKVAL");
		tc.DEFVAL = Label(tc.defenseContent = Obj("defenseContent", tc.rightGD.gameObject), "DEFVAL");
		tc.MON = Label(tc.moneyContent = Obj("moneyContent", tc.rightGD.gameObject), "MON");
		tc.UpgradeBtn = Button<UIButton>(tc.rightcon, "UpgradeBtn", 0, -200);
		tc.UpgradeBtn.gameObject.AddComponent<UpgradeButton>();
		ItemSelectedBg selected = m.itbg = Add<UISprite>(pn, "ItemSelectedBg").gameObject.AddComponent<ItemSelectedBg>();
		selected.btn = Button<BuyorSellorUpgradeButton>(pn, "BuyorSellorUpgradeButton", 330, -250);
		selected.btnTxt = Localized(selected.btn.gameObject, "Label", "");
		selected.gameObject.SetActive(false);
		m.ItemBorderBG = Add<UISprite>(pn, "ItemBorderBG").gameObject;

		Label(pn, "CoinsCountlabel", "", 300, 330).gameObject.AddComponent<CoinsCountlabel>();
		Button<Back>(pn, "Back", 400, 330).main = m.gameObject;
		PackageButton mode = m.rBtn = Button<PackageButton>(pn, "PackageButton", 200, -200);
		mode._main = m;
		mode.lb = Localized(mode.gameObject, "Label", "");
		mode.ico = Add<UISprite>(mode.gameObject, "ico");
		// The upgrade tutorial's hand, shown by the map once, the first time the equipment opens after the first level.
		upshoushi2 hand = Add<upshoushi2>(pn, "upshoushi2");
		hand.wps = head.Weapon_slot;
		hand.con = con;
		hand.gameObject.SetActive(false);
		con.equipHand = hand.gameObject;
		// The coin shop's purchase and restore results come back through this listener.
		Obj("AndroidPurchasesListener").AddComponent<AndroidPurchasesListener>();
		// The panel is laid out in NGUI's x,y; the stand-in's cameras look down y, so it lies turned into the x,z plane below.
		plane.transform.localRotation = Quaternion.Euler(90, 0, 0);
		return m;
	}

	/// <summary>The ShenBin panel that RightButtnScript.shenbin instantiates: the weapon level of each trained unit.</summary>
	static ShenBinUpgrade ShenBinPrefab()
	{
		return Engine.Prefab(() =>
		{
			ShenBinUpgrade s = Popup<ShenBinUpgrade>("ShenBin", out UICamera ui, out GameObject pn);
			s.uic = ui;
			s.pn = pn;
			string[] units = { "Swordsman", "Cavalry", "HammerThrower" };
			for (int i = 0; i < 3; i++)
			{
				ShenbinUpContent c = Obj(units[i], pn, -300 + 300 * i).AddComponent<ShenbinUpContent>();
				c.charcter = (CharecterEnum)Enum.Parse(typeof(CharecterEnum), units[i]);
				c.lv = Label(c.gameObject, "lv");
				c.ATK = Label(c.gameObject, "ATK");
				c.HP = Label(c.gameObject, "HP");
				c.HPT = Label(c.gameObject, "HPT");
				c.unlockLv = Label(c.gameObject, "unlockLv");
				c.unlockcontent = Label(c.gameObject, "unlockcontent");
				c.locked = Add<UISprite>(c.gameObject, "locked").gameObject;
				ShenBinUpBtn b = Button<ShenBinUpBtn>(c.gameObject, "ShenBinUpBtn");
				b.main = c.gameObject;
				c.upBtn = b.gameObject.AddComponent<UIButton>();
				c.btnLabel = Label(b.gameObject, "Label");
			}
			Button<Back>(pn, "ShenBinBack").main = s.gameObject;
			return s.gameObject;
		}).GetComponent<ShenBinUpgrade>();
	}

	// ---- the pop-ups (Resources paths UI/...) ----
	static partial void RegisterShop()
	{
		Engine.RegisterPrefab("UI/TitUnlockPackage", UnlockPackagePopup);
		Engine.RegisterPrefab("UI/TitAlert", AlertPopup);
		Engine.RegisterPrefab("UI/TitNOmoney", NoMoneyPopup);
		Engine.RegisterPrefab("UI/Shop", CoinShopPopup);
		Engine.RegisterPrefab("UI/BuyItemTit", BuyItemPopup);
		Engine.RegisterPrefab("UI/UpgradeItemTit", UpgradeItemPopup);
		Engine.RegisterPrefab("UI/UpgradeShenBinTit", UpgradeShenBinPopup);
		Engine.RegisterPrefab("UI/GetItemTit", GetItemPopup);
	}

	/// <summary>A pop-up: its script on the root, its own UI camera below it (through which the script takes over the input),
	/// and the panel pn that scales in.</summary>
	static T Popup<T>(string name, out UICamera ui, out GameObject pn) where T : Component
	{
		GameObject root = Obj(name);
		ui = UIRoot("Camera", "Tit", 5, root);
		pn = Obj("pn", ui.gameObject);
		return root.AddComponent<T>();
	}
	/// <summary>A button that sends callback(flag) to the pop-up.</summary>
	static void Answer(GameObject pn, string name, Component tit, int flag)
	{
		TitNOmoneyBtn b = Button<TitNOmoneyBtn>(pn, name);
		b.m = tit.gameObject;
		b.flag = flag;
	}
	/// <summary>A button that sends doBuy (flag 1) or closeTit (flag 0) to the pop-up.</summary>
	static void Confirm(GameObject pn, string name, Component tit, int flag)
	{
		BuyItemBtn b = Button<BuyItemBtn>(pn, name);
		b.main = tit.gameObject;
		b.flag = flag;
	}
	static UISprite Icon(GameObject pn)
	{
		UISprite s = Add<UISprite>(pn, "ICO");
		s.atlas = ItemAtlas;
		return s;
	}

	static GameObject UnlockPackagePopup()
	{
		TitUnlockPackage t = Popup<TitUnlockPackage>("TitUnlockPackage", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		Answer(pn, "UnlockYes", t, 1);
		Answer(pn, "UnlockNo", t, 0);
		return t.gameObject;
	}
	static GameObject AlertPopup()
	{
		TitAlert t = Popup<TitAlert>("TitAlert", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		t.text = Localized(pn, "text", "");
		Answer(pn, "AlertOK", t, 0);
		return t.gameObject;
	}
	/// <summary>Not enough coins: close, or go to the coin shop.</summary>
	static GameObject NoMoneyPopup()
	{
		TitNOmoney t = Popup<TitNOmoney>("TitNOmoney", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		Answer(pn, "NoMoneyClose", t, 0);
		Answer(pn, "NoMoneyShop", t, 1);
		return t.gameObject;
	}
	/// <summary>The coin shop: one DoBuyBtn per product (the products Global.deal knows), its waiting overlay, and Back.</summary>
	static GameObject CoinShopPopup()
	{
		BuyCoinsMain t = Popup<BuyCoinsMain>("Shop", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		string[] products = { "20000", "50000", "250000", "1200000", "3000000", "8000000" };
		for (int i = 0; i < products.Length; i++)
		{
			DoBuyBtn b = Button<DoBuyBtn>(pn, "Buy" + products[i], -250 + 100 * i);
			b.flag = products[i];
			b.msg = t;
		}
		t.loadingbg = Add<UISprite>(pn, "loadingbg");
		t.loadingbg.gameObject.SetActive(false);
		t.loadingText = Label(pn, "loadingText");
		t.loadingText.gameObject.SetActive(false);
		Button<Back>(pn, "ShopBack").main = t.gameObject;
		UIButtonMessage restore = Button<UIButtonMessage>(pn, "RestoreBtn", 400);
		restore.target = t.gameObject;
		restore.functionName = "restore";
		return t.gameObject;
	}
	static GameObject BuyItemPopup()
	{
		BuyItemTit t = Popup<BuyItemTit>("BuyItemTit", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		t.itemName = Localized(pn, "itemName", "");
		t.ICO = Icon(pn);
		t.money = Label(pn, "money");
		t.buythis = Localized(pn, "buythis", "");
		t.cost = Localized(pn, "cost", "");
		Confirm(pn, "BuyYes", t, 1);
		Confirm(pn, "BuyNo", t, 0);
		return t.gameObject;
	}
	/// <summary>An item's next level: attack (weapons) or defence (clothes) now and then, and its price.</summary>
	static GameObject UpgradeItemPopup()
	{
		UpgradeItemTit t = Popup<UpgradeItemTit>("UpgradeItemTit", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		t.ICO = Icon(pn);
		t.money = Label(pn, "money");
		t.upgradethis = Localized(pn, "upgradethis", "");
		t.cost = Localized(pn, "cost", "");
		t.ATKContent = Obj("ATKContent", pn);
		t.ATKOrigin = Label(t.ATKContent, "ATKOrigin");
		t.ATKUpgraded = Label(t.ATKContent, "ATKUpgraded");
		t.DEFContent = Obj("DEFContent", pn);
		t.DEFOrigin = Label(t.DEFContent, "DEFOrigin");
		t.DEFUpgraded = Label(t.DEFContent, "DEFUpgraded");
		Confirm(pn, "UpgradeYes", t, 1);
		Confirm(pn, "UpgradeNo", t, 0);
		return t.gameObject;
	}
	/// <summary>A unit's next weapon level: level, attack, HP and defence now and then, and its price.</summary>
	static GameObject UpgradeShenBinPopup()
	{
		UpgradeShenBinTit t = Popup<UpgradeShenBinTit>("UpgradeShenBinTit", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		t.ICO = Icon(pn);
		t.originLv = Label(pn, "originLv");
		t.upgradedLv = Label(pn, "upgradedLv");
		t.originATK = Label(pn, "originATK");
		t.upgradedATK = Label(pn, "upgradedATK");
		t.originDEF = Label(pn, "originDEF");
		t.upgradedDEF = Label(pn, "upgradedDEF");
		t.originD = Label(pn, "originD");
		t.upgradedD = Label(pn, "upgradedD");
		t.costLabel = Label(pn, "costLabel");
		Confirm(pn, "ShenBinYes", t, 1);
		Confirm(pn, "ShenBinNo", t, 0);
		return t.gameObject;
	}
	/// <summary>The item found in a chest.</summary>
	static GameObject GetItemPopup()
	{
		GetItemTit t = Popup<GetItemTit>("GetItemTit", out UICamera ui, out GameObject pn);
		t.uic = ui;
		t.pn = pn;
		t.itemName = Localized(pn, "itemName", "");
		t.ICO = Icon(pn);
		Button<CloseBtn>(pn, "GetItemOK").messageObj = t.gameObject;
		return t.gameObject;
	}
}
