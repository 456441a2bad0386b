/*
 * Starts a session. It sets Global.language, activates the database object on the first run only,
 * starts ad and analytics sessions, loads shared sounds, and then restores or creates the player
 * save. A per-install id is kept in PlayerPrefs: the first launch generates it and writes default
 * data, and later launches load the ES2 save. The save settings and encryption password are built
 * from that id, so if the PlayerPrefs entry is lost, a new id and a fresh default save follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class IndexGreatUUID : MonoBehaviour {
  private string hw_id = "dsfsdsdsdfw";
  /// <summary>
  /// Static, so it keeps its value across scene loads. Only the first instance in the process
  /// activates dbm and sets Global.DBM; later instances leave their dbm inactive.
  /// </summary>
  private static bool isrun = false;
  public GameObject dbm;
  private void Awake() {
    Global.jailbreak = false;
    // Sets only the Global.language enum; the Localization table is chosen separately by
    // Global.setLanguage in Start.
    if (Application.systemLanguage.ToString() == "Chinese") {
      Global.language = Language.Chinese;
    } else {
      Global.language = Language.English;
    }
    if (Global.jailbreak) {
      Global.isShowOffer = true;
    }
    // GameObject.Find only finds active objects, so dbm must be named "DBM" and activated before
    // this lookup.
    dbm.SetActive(false);
    if (!isrun) {
      isrun = true;
      dbm.SetActive(true);
      Global.DBM = (SimpleSQL.SimpleSQLManager)GameObject.Find("DBM")
        .GetComponent("SimpleSQLManager");
    }
    MobclickAgent.onResume();
    ChartBoostAndroid.init(
      "YOUR_CHARTBOOST_APP_ID",
      "YOUR_CHARTBOOST_APP_SIGNATURE");
    ChartBoostAndroid.onStart();
    if (Global.isShowBan) {
      ChartBoostAndroid.cacheInterstitial("default");
    }
  }
  /// <summary>
  /// A coroutine runs synchronously up to its first yield, so the save is already loaded or created
  /// before the sounds below are loaded from Resources/Sound.
  /// </summary>
  private void Start() {
    StartCoroutine(checkUUID());
    Global.SdPikeupCoin = (AudioClip)Resources.Load("Sound/coins");
    Global.SdTap = (AudioClip)Resources.Load("Sound/Tap");
    Global.SdSwordsmanOut =
      (AudioClip)Resources.Load("Sound/SwordsmanOut");
    Global.SdHammerThrowerOut =
      (AudioClip)Resources.Load("Sound/HammerThrowerOut");
    Global.SdCavalryOut = (AudioClip)Resources.Load("Sound/CavalryOut");
    Global.setLanguage();
  }
  private void OnGUI() {
  }
  /// <summary>
  /// Builds a victory screen with level-end style rewards. Each of five draws from 0..9999 adds a
  /// Green item below 100, a White one for 100..299, a Gray one for 300..499, and nothing above
  /// that: 1%, 2% and 2% per draw.
  /// </summary>
  private void testadd() {
    Victor obj =
      ((GameObject)UnityEngine.Object.Instantiate(
        Resources.Load("UI/Victor"))).GetComponent<Victor>();
    Global.pinjunLevel = Global.getHerosPingjunLv();
    int mon = Global.LevelOverGetMoney(350, 78) * 1;
    int diamond = Global.LevelOverGetMoney(250, 98);
    int jessieExp = diamond;
    int averyExp = diamond;
    int aaronExp = diamond;
    List<int> items = new List<int>();
    for (int i = 0; i < 5; i++) {
      int a = UnityEngine.Random.Range(0, 10000);
      if (a < 100) {
        items.AddRange(Global.getoverItems(1, 2));
      } else if (a < 300) {
        items.AddRange(Global.getoverItems(1, 1));
      } else if (a < 500) {
        items.AddRange(Global.getoverItems(1, 0));
      }
    }
    obj.init(jessieExp, averyExp, aaronExp, mon, items);
  }
  private IEnumerator checkUUID() {
    // GetString returns an empty string for a missing key, so a missing id is treated as a first
    // launch.
    if (PlayerPrefs.GetString("UUID") == string.Empty) {
      DateTime nowdate = DateTime.Now.Date;
      string uuuid = Guid.NewGuid().ToString();
      PlayerPrefs.SetString("UUID", uuuid);
      // The date is written with DateTime.ToString and read back with Convert.ToDateTime, and both
      // use the current culture.
      PlayerPrefs.SetString("installDate", nowdate.ToString());
      Global.UUID = uuuid;
      Global.installDate = nowdate;
      initPlayer();
      Debug
        .Log(PlayerPrefs.GetString("UUID")
        + "ddddddd------------------------------------------------");
    } else {
      Global.UUID = PlayerPrefs.GetString("UUID");
      Global.installDate =
        Convert.ToDateTime(PlayerPrefs.GetString("installDate"));
      readSlot();
      Debug.Log(
        "nnnnnnnnnnnnoooddddddd------------------------------------------------");
    }
    yield return null;
  }
  /// <summary>
  /// Any exception from these loads is logged and answered with initPlayer, which overwrites every
  /// saved key with starting values, coins included.
  /// </summary>
  public void readSlot() {
    try {
      // The settings are built from the UUID and must exist before any load; initPlayer builds
      // identical settings.
      Global.JiaMisettings = new ES2Settings(Global.UUID);
      Global.JiaMisettings.encrypt = true;
      Global.JiaMisettings.fileMode = ES2Settings.ES2FileMode.AppFolder;
      Global.JiaMisettings.encryptionPassword =
        Global.UUID + "YOUR_ENCRYPTION_SALT";
      Global.Items_Jessie =
        ES2.LoadDictionary<string, string>(
          "Global.Items_Jessie",
          Global.JiaMisettings);
      Global.Items_Aaron =
        ES2.LoadDictionary<string, string>(
          "Global.Items_Aaron",
          Global.JiaMisettings);
      Global.Items_Avery =
        ES2.LoadDictionary<string, string>(
          "Global.Items_Avery",
          Global.JiaMisettings);
      Global.Items =
        ES2.LoadDictionary<int, string>("Global.Items", Global.JiaMisettings);
      Global.ItemsUnLock =
        ES2.Load<int>("Global.ItemsUnLock", Global.JiaMisettings);
      Global.HeroInfo =
        ES2.LoadDictionary<string, string>(
          "Global.HeroInfo",
          Global.JiaMisettings);
      Global.LevelUnlock =
        ES2.Load<int>("Global.LevelUnlock", Global.JiaMisettings);
      Global.Coins = ES2.Load<int>("Global.Coins", Global.JiaMisettings);
      Global.heroVec3 =
        ES2.Load<Vector3>("Global.heroVec3", Global.JiaMisettings);
      Global.CamVec3 =
        ES2.Load<Vector3>("Global.CamVec3", Global.JiaMisettings);
      Global.boxes =
        ES2.LoadList<int>("Global.boxes", Global.JiaMisettings);
      Global.SoundEff =
        ES2.Load<bool>("Global.SoundEff", Global.JiaMisettings);
      Global.MusicEff =
        ES2.Load<bool>("Global.MusicEff", Global.JiaMisettings);
      Global.isShowBan =
        ES2.Load<bool>("Global.isShowBan", Global.JiaMisettings);
    } catch (Exception e) {
      Debug.Log(e.Message);
      initPlayer();
    }
  }
  /// <summary>
  /// Writes default data for a new player. Every hero and unit gets "1,100,0", and each hero gets
  /// its own head item (3, 9 or 85) but shares the same face, body, skirt and foot pieces. It also
  /// sets up 45 inventory slots, zero coins and the start positions for the hero and camera, then
  /// saves every key.
  /// </summary>
  public void initPlayer() {
    Global.JiaMisettings = new ES2Settings(Global.UUID);
    Global.JiaMisettings.encrypt = true;
    Global.JiaMisettings.fileMode = ES2Settings.ES2FileMode.AppFolder;
    Global.JiaMisettings.encryptionPassword =
      Global.UUID + "YOUR_ENCRYPTION_SALT";
    Item_cloth_upgrade head = new Item_cloth_upgrade();
    head.Getdata(0, 0);
    Item_cloth_upgrade face = new Item_cloth_upgrade();
    face.Getdata(0, 0);
    Item_cloth_upgrade body = new Item_cloth_upgrade();
    body.Getdata(0, 0);
    Item_cloth_upgrade skirt = new Item_cloth_upgrade();
    skirt.Getdata(0, 0);
    Item_cloth_upgrade foot = new Item_cloth_upgrade();
    foot.Getdata(0, 0);
    Global.HeroInfo[CharecterEnum.Avery.ToString()] = "1,100,0";
    Global.HeroInfo[CharecterEnum.Jessie.ToString()] = "1,100,0";
    Global.HeroInfo[CharecterEnum.Aaron.ToString()] = "1,100,0";
    Global.HeroInfo[CharecterEnum.Swordsman.ToString()] = "1,100,0";
    Global.HeroInfo[CharecterEnum.Cavalry.ToString()] = "1,100,0";
    Global.HeroInfo[CharecterEnum.HammerThrower.ToString()] = "1,100,0";
    head = new Item_cloth_upgrade();
    head.Getdata(3, 0);
    Global.Items_Jessie =
      new PlayerItem(head, face, body, skirt, foot).toDic();
    head = new Item_cloth_upgrade();
    head.Getdata(9, 0);
    Global.Items_Aaron =
      new PlayerItem(head, face, body, skirt, foot).toDic();
    head = new Item_cloth_upgrade();
    head.Getdata(85, 0);
    Global.Items_Avery =
      new PlayerItem(head, face, body, skirt, foot).toDic();
    // Each slot index from 0 to 44 is also appended to boxes.
    for (int i = 0; i < 45; i++) {
      Global.Items[i] = string.Empty;
      Global.boxes.Add(i);
    }
    Global.ItemsUnLock = 1;
    Global.LevelUnlock = 0;
    Global.heroVec3 = new Vector3(-26.37994f, 3.25f, -11.45537f);
    Global.CamVec3 = new Vector3(-20.85958f, 65f, -66.36696f);
    Global.Coins = 0;
    Global.SoundEff = true;
    Global.MusicEff = true;
    // On a new save, isShowBan follows isFree; deal clears it after a purchase.
    if (Global.isFree) {
      Global.isShowBan = true;
    } else {
      Global.isShowBan = false;
    }
    ES2.Save<string, string>(
      Global.HeroInfo,
      "Global.HeroInfo",
      Global.JiaMisettings);
    ES2.Save<string, string>(
      Global.Items_Jessie,
      "Global.Items_Jessie",
      Global.JiaMisettings);
    ES2.Save<string, string>(
      Global.Items_Aaron,
      "Global.Items_Aaron",
      Global.JiaMisettings);
    ES2.Save<string, string>(
      Global.Items_Avery,
      "Global.Items_Avery",
      Global.JiaMisettings);
    ES2.Save<int, string>(
      Global.Items,
      "Global.Items",
      Global.JiaMisettings);
    ES2.Save(Global.ItemsUnLock, "Global.ItemsUnLock", Global.JiaMisettings);
    ES2.Save(Global.LevelUnlock, "Global.LevelUnlock", Global.JiaMisettings);
    ES2.Save(Global.Coins, "Global.Coins", Global.JiaMisettings);
    ES2.Save(Global.heroVec3, "Global.heroVec3", Global.JiaMisettings);
    ES2.Save(Global.CamVec3, "Global.CamVec3", Global.JiaMisettings);
    ES2.Save<int>(Global.boxes, "Global.boxes", Global.JiaMisettings);
    ES2.Save(Global.SoundEff, "Global.SoundEff", Global.JiaMisettings);
    ES2.Save(Global.MusicEff, "Global.MusicEff", Global.JiaMisettings);
    ES2.Save(Global.isShowBan, "Global.isShowBan", Global.JiaMisettings);
  }
  public IEnumerator getishowban() {
    yield return new WaitForSeconds(0.5f);
  }
}
