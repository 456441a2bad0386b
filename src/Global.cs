/*
 * Keeps game-wide state as public static fields: progress, coins, hero records, effect prefabs,
 * sounds and unit lists, with helpers that read and change it. Hero records in HeroInfo are
 * comma-separated strings, and the helpers parse them again on each call. Coins, LevelUnlock and
 * isShowBan are saved through ES2 with JiaMisettings, so IndexGreatUUID must build those settings
 * before COSTMONEY, UnlockBigLevel or deal runs. Level rewards and random levels centre on
 * pinjunLevel, which callers set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using SimpleSQL;

using UnityEngine;

public class Global : MonoBehaviour {
  public static int myLayer = 10;
  public static float mindistance = 16f;
  public static float maxdistance = 26f;
  public static bool cancaozuo = true;
  public static bool iszhanting = false;
  public static TeamEnum Team;
  public static int PlayTime = 0;
  public static bool isFree = true;
  public static bool isShowBan = true;
  public static bool isShowOffer = true;
  public static Dictionary<TeamEnum, int> Daomi = new Dictionary<TeamEnum, int>();
  public static bool daomiIsShow = true;
  public static Dictionary<TeamEnum, int> Lantern = new Dictionary<TeamEnum, int>();
  public static bool LanternIsShow = false;
  public static int lanternCount = 0;
  public static bool lanternTimeUse = false;
  public static int lanternTime = 0;
  public static bool jailbreak = false;
  public static Vector3 CameraMin;
  public static Vector3 CameraMax;
  public static Language language;
  public static string UUID;
  public static DateTime installDate;
  public static int LevelUnlock;
  public static Vector3 heroVec3;
  public static Vector3 CamVec3;
  public static int Coins;
  public static int JBallCoins;
  public static string version = "1.0.1";
  public static Color green = new Color32(88, 255, 0, 255);
  public static Color32 red = new Color32(255, 80, 15, 255);
  public static Color32 yellow = new Color32(238, 255, 21, 255);
  public static Color32 gray = new Color32(54, 51, 51, 255);
  public static int ShenBinMaxLevel = 15;
  /// <summary>
  /// Keyed by CharecterEnum name; a new record is "1,100,0", where the first field is the level and
  /// the third is the total experience.
  /// </summary>
  public static Dictionary<string, string> HeroInfo = new Dictionary<string, string>();
  public static Dictionary<string, string> Items_Jessie = new Dictionary<string, string>();
  public static Dictionary<string, string> Items_Aaron = new Dictionary<string, string>();
  public static Dictionary<string, string> Items_Avery = new Dictionary<string, string>();
  /// <summary>
  /// The capacity of 45 matches the 45 slot indexes that a new save fills.
  /// </summary>
  public static Dictionary<int, string> Items = new Dictionary<int, string>(45);
  public static int ItemsUnLock = 1;
  public static Dictionary<string, int> HeroLv = new Dictionary<string, int>();
  public static Dictionary<string, int> HeroExp = new Dictionary<string, int>();
  public static string NowLevel = "1-4";
  public static int pinjunLevel = 1;
  public static SimpleSQLManager DBM;
  public static List<int> boxes = new List<int>();
  public static bool islevelOver = false;
  public static bool isLowCpuDevice;
  public static bool isPad;
  public static ES2Settings JiaMisettings;
  public static Senses TurnSense;
  public static Dictionary<int, bool> obstructedCells = new Dictionary<int, bool>();
  public static bool SoundEff = true;
  public static bool MusicEff = true;
  public static ArrayList builds = new ArrayList();
  public static List<CharecterBaseScript> enemy = new List<CharecterBaseScript>();
  public static List<CharecterBaseScript> myteam = new List<CharecterBaseScript>();
  public static List<BoxCollider> RallyPoint = new List<BoxCollider>();
  public static GameObject BeHitTextMesh;
  public static GameObject AddBloodTextMesh;
  public static GameObject CFXM2_Blood;
  public static GameObject CFXM_Hit_A_Red;
  public static GameObject CFXM_Hit_A_RedRandomText;
  public static GameObject CFXM2_BloodBaoji;
  public static GameObject CFXM2_EnemyDeathLittle;
  public static GameObject coin;
  public static GameObject CFXM2_PowerAura;
  public static GameObject CFXM2_Born;
  public static GameObject Hammerwuqi;
  public static GameObject fireBallBase;
  public static GameObject CFXM_SmallExplosion;
  public static GameObject CFXM_SmallExplosion_text;
  public static GameObject CFXM_ElectricityBall;
  public static GameObject CFXM_ElectricityBolt;
  public static GameObject CFXM_ElectricityBolt_Text;
  public static GameObject CFXM_Slash;
  public static GameObject CFXM_Slash_Text;
  public static tk2dSprite jiantou;
  public static GameObject AddBlood;
  public static GameObject baijiText;
  public static GameObject Swordsman;
  public static GameObject HammerThrower;
  public static GameObject Cavalry;
  public static AudioClip SdPikeupCoin;
  public static AudioClip SdTap;
  public static AudioClip SdSwordsmanOut;
  public static AudioClip SdCavalryOut;
  public static AudioClip SdHammerThrowerOut;
  public static ItemSelectedBg ItemSelectedBg;
  public static GameObject ItemBorderBG;
  public static TextContent TextContent;
  public static EquipmentAndShopStaus EquipmentShopStatus;
  public static GameObject shopObj;
  public static int AveryDeath = 0;
  public static int JessieDeath = 0;
  public static int AaronDeath = 0;
  public static List<GameObject> Monsters = new List<GameObject>();
  public static bool isrestore = false;
  /// <summary>
  /// Takes the first comma-separated field of the hero's record as the level and caches it in
  /// HeroLv. Throws KeyNotFoundException if the hero has no record and FormatException if the field
  /// is not an integer.
  /// </summary>
  public static int getHeroLevels(CharecterEnum charcter) {
    int lv = 1;
    string[] allinfo = HeroInfo[charcter.ToString()].Split(',');
    lv = int.Parse(allinfo[0]);
    HeroLv[charcter.ToString()] = lv;
    return lv;
  }
  /// <summary>
  /// Parses the record the same way but takes the third field (index 2) and caches it in HeroExp;
  /// for "1,100,0" it returns 0.
  /// </summary>
  public static int getHeroExp(CharecterEnum charcter) {
    int totalExp = 0;
    string[] allinfo = HeroInfo[charcter.ToString()].Split(',');
    totalExp = int.Parse(allinfo[2]);
    HeroExp[charcter.ToString()] = totalExp;
    return totalExp;
  }
  /// <summary>
  /// Only the exact Chinese value selects the Chinese table; every other system language,
  /// ChineseSimplified and ChineseTraditional included, gets English.
  /// </summary>
  public static void setLanguage() {
    Debug.Log(Application.systemLanguage);
    if (Application.systemLanguage.ToString()
      == SystemLanguage.Chinese.ToString()) {
      Localization.instance.currentLanguage = "Chinese";
    } else {
      Localization.instance.currentLanguage = "English";
    }
  }
  /// <summary>
  /// Deducts and saves only when the balance would stay at zero or above. Otherwise nothing changes
  /// and the caller is not told: with 100 coins and a cost of 150, the balance stays at 100.
  /// </summary>
  public static void COSTMONEY(int cost) {
    if (Coins - cost >= 0) {
      Coins -= cost;
      ES2.Save(Coins, "Global.Coins", JiaMisettings);
    }
  }
  /// <summary>
  /// The int overload of Random.Range excludes its upper bound, so the draw is pinjunLevel-1,
  /// pinjunLevel or pinjunLevel+1, then clamped to 1..max. With pinjunLevel 1, a draw of 0 becomes
  /// 1, which makes 1 twice as likely as 2.
  /// </summary>
  public static int getRandomLv(int max = 15) {
    int lv = 0;
    lv = UnityEngine.Random.Range(pinjunLevel - 1, pinjunLevel + 2);
    if (lv < 1) {
      lv = 1;
    }
    if (lv >= max) {
      lv = max;
    }
    return lv;
  }
  public static int getRandomShenBinLv() {
    int lv = 0;
    // Same spread around half the average, using integer division: pinjunLevel 7 gives 3, so the
    // draw is 2..4, then clamped to 1..15.
    lv = UnityEngine.Random.Range(pinjunLevel / 2 - 1, pinjunLevel / 2 + 2);
    if (lv < 1) {
      lv = 1;
    }
    if (lv >= 15) {
      lv = 15;
    }
    return lv;
  }
  public static int getHerosPingjunLv() { //返回英雄的平均等级
    string[] averyData = HeroInfo[CharecterEnum.Avery.ToString()].Split(',');
    int averyLv = int.Parse(averyData[0]);
    averyData = HeroInfo[CharecterEnum.Jessie.ToString()].Split(',');
    int jessieLv = int.Parse(averyData[0]);
    averyData = HeroInfo[CharecterEnum.Aaron.ToString()].Split(',');
    int aaronLv = int.Parse(averyData[0]);
    // Integer division truncates: levels 3, 4 and 4 give 11 / 3 = 3.
    int pinjun = (averyLv + jessieLv + aaronLv) / 3;
    return pinjun;
  }
  /// <summary>
  /// The reward grows linearly with pinjunLevel and is then scaled by how far pinjunLevel is above
  /// the heroes' current average. Example: base 350, 78 per level, pinjunLevel 5, average 4 gives
  /// 350 + 4*78 = 662, pd = 1/4/4 = 0.0625, and (int)(662 * 1.0625) = 703.
  /// </summary>
  public static int LevelOverGetMoney(int baseMoney, int perlevelMoney) {
    int money = 0;
    int herosPingjunLv = getHerosPingjunLv();
    money = baseMoney + (pinjunLevel - 1) * perlevelMoney;
    // The float cast makes this real division. When pinjunLevel is below the average, pd is
    // negative and the reward shrinks; only the upper side is capped, at 2.5 times.
    float pd = (pinjunLevel - herosPingjunLv) / (float)herosPingjunLv / 4f;
    float times = 1 + pd;
    if (times > 2.5) {
      times = 2.5f;
    }
    money = (int)(money * times);
    return money;
  }
  /// <summary>
  /// Unlock progress only rises; a lower or equal lv is ignored and not saved.
  /// </summary>
  public static void UnlockBigLevel(int lv) {
    if (lv > LevelUnlock) {
      LevelUnlock = lv;
      ES2.Save(LevelUnlock, "Global.LevelUnlock", JiaMisettings);
    }
  }
  /// <summary>
  /// Returns up to count random item numbers from the Item_cloth rows whose itemColor matches the
  /// colour chosen by flag (0 Gray through 4 magenta). It returns fewer if fewer rows match.
  /// </summary>
  public static List<int> getoverItems(int count, int flag = 0) {
    List<int> newItems = new List<int>();
    string color = string.Empty;
    if (flag == 0) {
      color = "Gray";
    } else if (flag == 1) {
      color = "White";
    }
    if (flag == 2) {
      color = "Green";
    }
    if (flag == 3) {
      color = "Blue";
    }
    if (flag == 4) {
      color = "magenta";
    }
    List<Item_cloth> items = new List<Item_cloth>();
    IEnumerable<Item_cloth> items_cloth_query =
      DBM.Table<Item_cloth>().Where(
      aaa =>
      aaa.itemColor == color);
    items.AddRange(items_cloth_query);
    // Ordering by a fresh Guid per element shuffles the rows, so Take(count) gives a random pick
    // with no repeats.
    IEnumerable<Item_cloth> orderItem =
      from p in items select p
      into pp orderby Guid.NewGuid() select pp;
    foreach (Item_cloth a in orderItem.Take(count)) {
      newItems.Add(a.INo);
    }
    Debug.Log(newItems.Count);
    return newItems;
  }
  /// <summary>
  /// Recounts lantern buildings among the active bulidScript objects in the scene and overwrites
  /// lanternCount; FindObjectsOfType skips inactive objects.
  /// </summary>
  public static void refreashLantern() {
    bulidScript[] bulids = FindObjectsOfType<bulidScript>();
    int count = 0;
    foreach (bulidScript b in bulids) {
      if (b.t_buliding == BulidingEnum.Lantern) {
        count++;
      }
    }
    lanternCount = count;
  }
  /// <summary>
  /// Adds the coins for one of six purchase identifiers and clears isShowBan, then plays the coin
  /// sound, saves both values and reports an event "0" carrying the identifier. Any other
  /// identifier leaves the coins unchanged but still plays, saves and reports.
  /// </summary>
  public static void deal(string productIdentifier) {
    float price = 0f;
    if (productIdentifier == "20000") {
      Coins += 20000;
      isShowBan = false;
      price = 0.99f;
    } else if (productIdentifier == "50000") {
      Coins += 50000;
      isShowBan = false;
      price = 1.99f;
    } else if (productIdentifier == "250000") {
      Coins += 250000;
      isShowBan = false;
      price = 6.99f;
    } else if (productIdentifier == "1200000") {
      Coins += 1200000;
      isShowBan = false;
      price = 25.99f;
    } else if (productIdentifier == "3000000") {
      Coins += 3000000;
      isShowBan = false;
      price = 49.99f;
    } else if (productIdentifier == "8000000") {
      Coins += 8000000;
      isShowBan = false;
      price = 99.99f;
    }
    NGUITools.PlaySound(SdPikeupCoin);
    ES2.Save(Coins, "Global.Coins", JiaMisettings);
    ES2.Save(isShowBan, "Global.isShowBan", JiaMisettings);
    Dictionary<string, string> eventData = new Dictionary<string, string>();
    eventData["0"] = productIdentifier;
    MobclickAgent.onEvent("0", eventData);
  }
}
