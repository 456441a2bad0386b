/*
 * Sets up one battle level. Awake fills the monster spawn table and places the camera; Start then
 * resets the shared Global lists and spawns the three heroes, farms and temples. It registers
 * layer-13 colliders as buildings and spawns monsters whose number and kind depend on
 * Global.pinjunLevel, Global.LevelUnlock and random rolls. Optional spawns raise rstxishu, which
 * later scales the money and experience reward. Start ends by launching levelOver, which re-runs
 * every 0.1 seconds until only minion-type enemies remain (victory) or all three heroes are at
 * zero HP (defeat), then plays a slow-motion camera zoom and shows the Victor or Lose UI once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class storyLine1_4 : MonoBehaviour
{

    /// <summary>
    /// Level name, copied into Global.NowLevel in Start.
    /// </summary>
    public string NowLevel;
    /// <summary>
    /// 相机
    /// </summary>
    public CameraScript cm;

    /// <summary>
    /// 阿弗里
    /// </summary>
    public CharecterBaseScript Avery;
    /// <summary>
    ///  杰西
    /// </summary>
    public CharecterBaseScript Jessie;

    /// <summary>
    /// 艾伦
    /// </summary>
    public CharecterBaseScript Aaron;



    /// <summary>
    /// Prefab instantiated at two fixed positions in Start.
    /// </summary>
    public GameObject Temple;

    /// <summary>
    /// Prefab for farm buildings; ten are always placed, with more added when Global.pinjunLevel is
    /// above 3 or above 5.
    /// </summary>
    public GameObject Farm;

    /// <summary>
    /// 猫头鹰
    /// </summary>
    public GameObject EN1boss2;

    /// <summary>
    /// Prefab for the EN4 enemy, spawned only when Global.LevelUnlock is at least 3: one always,
    /// and up to two more on 40% rolls.
    /// </summary>
    public GameObject EN4;

    /// <summary>
    /// 魔法师
    /// </summary>
    public GameObject EN5;

    /// <summary>
    /// Assigned to Global.RallyPoint in Start, replacing whatever list was there.
    /// </summary>
    public List<BoxCollider> RallyPoint;



    /// <summary>
    /// Together with the two lists below, holds the AI component of each EN5, EN1boss2 and EN4
    /// instance spawned in Start, in spawn order.
    /// </summary>
    List<AI> EN5s = new List<AI>();

    List<AI> EN1sBoss2 = new List<AI>();

    List<AI> EN4s = new List<AI>();

    /// <summary>
    /// Scratch reference reused for the AI of the most recently spawned monster.
    /// </summary>
    AI enAi;

    GameObject dhk;

    /// <summary>
    /// GlobaAI on the same GameObject; Start randomizes its jubiTime and AttackTime.
    /// </summary>
    GlobaAI globAI;
    /// <summary>
    /// Reward multiplier starting at 1. Optional spawns in Start add to it, and levelOver
    /// multiplies money and experience by it. With every bonus spawn it reaches 1 + 0.1 + 0.1 +
    /// 4×0.02 + 3×0.03 + 0.1 + 0.08 + 0.1 = 1.65.
    /// </summary>
    private float rstxishu = 1f;

    //记录所有怪物出生点数组 为了使部署更加方面

    public Vector3[] MonsterPiont = new Vector3[35];
    // Use this for initialization
    void Awake()
    {
        // Fixed spawn positions, all at height 4. Indices 11, 16, 18, 21, 24, 33 and 34 are never
        // assigned and keep Vector3.zero; the loops in Start skip 11, 16 and 21 and stop before
        // the others.
        MonsterPiont[0] = new Vector3(46.1119f, 4f, 7.276105f);            
        MonsterPiont[1] = new Vector3(37.98312f, 4f, 23.51162f);           
        MonsterPiont[2] = new Vector3(-37.79045f, 4f, 27.58828f);           

        MonsterPiont[3] = new Vector3(36.57421f, 4f, -1.574585f);            

        MonsterPiont[4] = new Vector3(41.37177f, 4f, -1.439114f);           
        MonsterPiont[5] = new Vector3(34.12727f, 4f, 20.32574f);           

        MonsterPiont[6] = new Vector3(30.83751f, 4f, 25.05239f);            
        MonsterPiont[7] = new Vector3(-26.34073f, 4f, 25.05239f);          

        MonsterPiont[8] = new Vector3(-29.20191f, 4f, 27.58828f);            

        MonsterPiont[9] = new Vector3(30.65339f, 4f, -6.648838f);           

        MonsterPiont[10] = new Vector3(32.97836f, 4f, -4.407825f);             

        MonsterPiont[12] = new Vector3(42.45458f, 4f, -6.648838f);           
        MonsterPiont[13] = new Vector3(49.56531f, 4f, -0.8287773f);
        MonsterPiont[14] = new Vector3(50.627f, 4f, 13.53358f);             
        MonsterPiont[15] = new Vector3(38.92659f, 4f, 30.80803f);          

        MonsterPiont[17] = new Vector3(-41.65617f, 4f, 24.42315f);           

        MonsterPiont[19] = new Vector3(29.01631f, 4f, -11.82165f);            
        MonsterPiont[20] = new Vector3(27.34403f, 4f, -3.213827f);            

        MonsterPiont[22] = new Vector3(45.08886f, 4f, 30.23234f);            
        MonsterPiont[23] = new Vector3(31.43656f, 4f, 32.30428f);            

        MonsterPiont[25] = new Vector3(36.20845f, 4f, 2.802853f);
        MonsterPiont[26] = new Vector3(41.96795f, 4f, 2.77533f);           
        MonsterPiont[27] = new Vector3(38.24544f, 4f, 20.11496f);            
        MonsterPiont[28] = new Vector3(-41.34662f, 4f, 27.45777f);            

        MonsterPiont[29] = new Vector3(54.94238f, 4f, -1.48448f);            
        MonsterPiont[30] = new Vector3(49.48309f, 4f, -4.727518f);           
        MonsterPiont[31] = new Vector3(30.76679f, 4f, 21.45867f);            
        MonsterPiont[32] = new Vector3(-36.65234f, 4f, 32.29156f);      
        // Awake runs before Start, so cm is set before levelOver and HPBar1Tweenb use it. The
        // camera is found by the GameObject name MainCamera and moved to a fixed start position.
        cm = GameObject.Find("MainCamera").GetComponent<CameraScript>();
        cm.transform.position = new Vector3(-28.55059f, 65f, -92.71163f);
    }
    // Use this for initialization 
    void Start()
    {
        // GetComponent returns the GlobaAI on this same GameObject. Random.Range with int
        // arguments excludes the upper bound, so jubiTime is 80–119 and AttackTime is 340–379.
        globAI = GetComponent<GlobaAI>();
        globAI.jubiTime = UnityEngine.Random.Range(80, 120);
        globAI.AttackTime = UnityEngine.Random.Range(340,380);
        Global.Team = TeamEnum.A;
        // Global holds shared static lists that would otherwise carry over from a previous level,
        // so they are emptied before this level adds its own buildings, enemies and team members.
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        Global.RallyPoint.Clear();
        Global.RallyPoint = RallyPoint;
        Global.NowLevel = NowLevel;

        // The prefab references Avery, Jessie and Aaron are replaced by the spawned instances'
        // components, so levelOver's defeat check reads the live heroes' HPValue rather than the
        // prefabs'.
        var tempch001 = (Instantiate(Avery.gameObject, new Vector3(-26.24692f, 3.25f, -14.80406f), Quaternion.identity) as GameObject);
        Avery = tempch001.GetComponent<CharecterBaseScript>();

        var tempch002 = (Instantiate(Jessie.gameObject, new Vector3(-31.79287f, 3.25f, -10.86522f), Quaternion.identity) as GameObject);
        Jessie = tempch002.GetComponent<CharecterBaseScript>();

        var tempch003 = (Instantiate(Aaron.gameObject, new Vector3(-29.53443f, 3.25f, -19.05966f), Quaternion.identity) as GameObject);
        Aaron = tempch003.GetComponent<CharecterBaseScript>();

        Instantiate(Farm, new Vector3(-25.86492f, 0f, -7.957848f), Quaternion.identity);
        Instantiate(Farm, new Vector3(-21.53969f, 0f, -12.35824f), Quaternion.identity);
        Instantiate(Farm, new Vector3(-16.99654f, 0f, -8.048172f), Quaternion.identity);
        Instantiate(Farm, new Vector3(-21.32177f, 0f, -3.647781f), Quaternion.identity);

        Instantiate(Farm, new Vector3(-35.75495f, 0f, 23.2445f), Quaternion.identity);
        Instantiate(Farm, new Vector3(-33.26016f, 0f, 29.9329f), Quaternion.identity);
        Instantiate(Farm, new Vector3(-40.11697f, 0f, 27.83392f), Quaternion.identity);


        Instantiate(Farm, new Vector3(32.57094f, 0f, -8.643339f), Quaternion.identity);
        Instantiate(Farm, new Vector3(36.89618f, 0f, -13.04373f), Quaternion.identity);
        Instantiate(Farm, new Vector3(39.22485f, 0f, 23.65588f), Quaternion.identity);

        // Extra farms for higher pinjunLevel: above 3 adds two, and above 5 adds two more, so a
        // value of 6 gets all four.
        if (Global.pinjunLevel > 3)
        {

            Instantiate(Farm, new Vector3(39.36023f, 0f, -6.730216f), Quaternion.identity);
            Instantiate(Farm, new Vector3(41.71964f, 0f, 30.34427f), Quaternion.identity);
        }
        if (Global.pinjunLevel > 5)
        {

            Instantiate(Farm, new Vector3(39.36023f, 0f, -6.730216f), Quaternion.identity);
            Instantiate(Farm, new Vector3(34.86283f, 0f, 28.2453f), Quaternion.identity);
        }

        Instantiate(Temple, new Vector3(-36.03165f, 0.000124f, -5.333555f), Quaternion.identity);

        Instantiate(Temple, new Vector3(51.38006f, 0.000124f, -0.3208505f), Quaternion.identity);


        // Adds every collider on layer 13 within 3000 units of (0, 50, 0) to Global.builds. The
        // query runs after the farms and temples are created so those instances are already in the
        // scene.
        Collider[] ens = Physics.OverlapSphere(new Vector3(0, 50, 0), 3000, (1 << 13));
        int count = 0;
        foreach (Collider pl in ens)
        {
            Global.builds.Add(pl.gameObject);
        }

        //怪物部署阶段
        //每一关的部署都不一样

        CharecterBaseScript f = (Instantiate(Global.Monsters[0], MonsterPiont[0], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
        f.Lv = Global.getRandomLv(15);
        enAi = f.GetComponent<AI>();
        // The monster at point 0 always receives GoOccupy. The monsters at points 1 and 2 receive
        // it only on a 20% roll (Range(0,10) < 2 hits on 0 or 1), and each hit adds 0.1 to
        // rstxishu.
        enAi.GoOccupy(true, BulidingEnum.None, false);

        f = (Instantiate(Global.Monsters[0], MonsterPiont[1], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
        f.Lv = Global.getRandomLv(15);
        if (UnityEngine.Random.Range(0, 10) < 2)
        {
            enAi = f.GetComponent<AI>();
            enAi.GoOccupy(true, BulidingEnum.None,false);
            rstxishu += 0.1f;
        }
        // Point 2 gets a monster only when pinjunLevel is 4 or more.
        if (Global.pinjunLevel >= 4)
        {
            f = (Instantiate(Global.Monsters[0], MonsterPiont[2], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
            f.Lv = Global.getRandomLv(15);
            if (UnityEngine.Random.Range(0, 10) < 2)
            {
                enAi = f.GetComponent<AI>();
                enAi.GoOccupy(true, BulidingEnum.None, false);
                rstxishu += 0.1f;
            }
        }

        // Monster layout by pinjunLevel: up to 4 uses points 4–8 with Monsters[0] and points 9–17
        // (minus 11 and 16) with Monsters[1]. A value of 5–7 adds Monsters[2] at points 19, 20 and
        // 22. A value of 8–100 adds 30% rolls for Monsters[1] at points 25–28 and Monsters[2] at
        // points 29–31. Above 100, none of these spawn.
        if (Global.pinjunLevel <= 4)
        {
            for(count = 4; count < 9; count++)
            {
                f = (Instantiate(Global.Monsters[0], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
            }
            // count continues from 9, where the previous loop stopped.
            for (; count < 18; count++)
            {
                if (count != 11 && count != 16 && count != 18)
                {
                    f = (Instantiate(Global.Monsters[1], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                    f.Lv = Global.getRandomLv(15);
                }
            }
        }
        else if (Global.pinjunLevel <= 7)
        {
            for (count = 4; count < 9; count++)
            {
                f = (Instantiate(Global.Monsters[0], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
            }
            for (; count < 18; count++)
            {
                if (count != 11 && count != 16 && count != 18)
                {
                    f = (Instantiate(Global.Monsters[1], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                    f.Lv = Global.getRandomLv(15);
                }
            }
            // Resets count to 19 after the second loop left it at 18.
            count = 19;
            for (; count < 23; count++)
            {
                if (count != 21 && count != 24)
                {
                    f = (Instantiate(Global.Monsters[2], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                    f.Lv = Global.getRandomLv(15);
                }
            }
        }
        else if(Global.pinjunLevel <= 100)
        {
            for (count = 4; count < 9; count++)
            {
                f = (Instantiate(Global.Monsters[0], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
            }
            for (; count < 18; count++)
            {
                if (count != 11 && count != 16 && count != 18)
                {
                    f = (Instantiate(Global.Monsters[1], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                    f.Lv = Global.getRandomLv(15);
                }
            }
            count = 19;
            for (; count < 23; count++)
            {
                if (count != 21 && count != 24)
                {
                    f = (Instantiate(Global.Monsters[2], MonsterPiont[count], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                    f.Lv = Global.getRandomLv(15);
                }
            }
           // Each of these seven rolls succeeds when Range(0,10) gives 0, 1 or 2, a 30% chance. A
           // Monsters[1] spawn adds 0.02 to rstxishu and a Monsters[2] spawn adds 0.03.
           if(UnityEngine.Random.Range(0, 10) < 3)
            {
                f = (Instantiate(Global.Monsters[1], MonsterPiont[25], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
                rstxishu += 0.02f;
            }
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                f = (Instantiate(Global.Monsters[1], MonsterPiont[26], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
                rstxishu += 0.02f;
            }
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                f = (Instantiate(Global.Monsters[1], MonsterPiont[27], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
                rstxishu += 0.02f;
            }
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                f = (Instantiate(Global.Monsters[1], MonsterPiont[28], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
                rstxishu += 0.02f;
            }
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                f = (Instantiate(Global.Monsters[2], MonsterPiont[29], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
                rstxishu += 0.03f;
            }
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                f = (Instantiate(Global.Monsters[2], MonsterPiont[30], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
                rstxishu += 0.03f;
            }
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                f = (Instantiate(Global.Monsters[2], MonsterPiont[31], Quaternion.identity) as GameObject).GetComponent<CharecterBaseScript>();
                f.Lv = Global.getRandomLv(15);
                rstxishu += 0.03f;
            }
        }
        // The EN5, EN1boss2 and EN4 group appears only when Global.LevelUnlock is 3 or more.
        if (Global.LevelUnlock >= 3)
        {

            var c1 = Instantiate(EN5, new Vector3(34.6077f, 3.25f, 1.150886f), Quaternion.identity) as GameObject;
            CharecterBaseScript ch = c1.GetComponent<CharecterBaseScript>();
            ch.Lv = Global.getRandomLv(15);
            enAi = ch.GetComponent<AI>();
            EN5s.Add(enAi);
            // Range(0,10) < 4 is a 40% chance. Only the third EN5, the EN1boss2 and the third EN4
            // raise rstxishu (by 0.1, 0.08 and 0.1); the second EN5 and second EN4 do not.
            if (UnityEngine.Random.Range(0, 10) < 4)
            {
                var c2 = Instantiate(EN5, new Vector3(34.6077f, 3.25f, 23.87074f), Quaternion.identity) as GameObject;
                ch = c2.GetComponent<CharecterBaseScript>();
                ch.Lv = Global.getRandomLv(15);
                enAi = ch.GetComponent<AI>();
                EN5s.Add(enAi);
            }
            if (UnityEngine.Random.Range(0, 10) < 4)
            {
                var c3 = Instantiate(EN5, new Vector3(47.94559f, 3.25f, 14.72271f), Quaternion.identity) as GameObject;
                ch = c3.GetComponent<CharecterBaseScript>();
                ch.Lv = Global.getRandomLv(15);
                enAi = ch.GetComponent<AI>();
                EN5s.Add(enAi);
                rstxishu += 0.1f;
            }
            if (UnityEngine.Random.Range(0, 10) < 4)
            {

                var c4= Instantiate(EN1boss2, new Vector3(14.72271f, 3.590815f, 24.16342f), Quaternion.identity) as GameObject;
                ch = c4.GetComponent<CharecterBaseScript>();
                ch.Lv = Global.getRandomLv(15);
                enAi = ch.GetComponent<AI>();
                EN1sBoss2.Add(enAi);
                rstxishu += 0.08f;
            }

            var c5 = Instantiate(EN4, new Vector3(48.36693f, 3.25f, 3.381768f), Quaternion.identity) as GameObject;
            ch = c5.GetComponent<CharecterBaseScript>();
            ch.Lv = Global.getRandomLv(15);
            enAi = ch.GetComponent<AI>();
            EN4s.Add(enAi);
            if (UnityEngine.Random.Range(0, 10) < 4)
            {

                var c6 = Instantiate(EN4, new Vector3(39.06284f, 3.25f, -4.600032f), Quaternion.identity) as GameObject;
                ch = c6.GetComponent<CharecterBaseScript>();
                ch.Lv = Global.getRandomLv(15);
                enAi = ch.GetComponent<AI>();
                EN4s.Add(enAi);
            }
            if (UnityEngine.Random.Range(0, 10) < 4)
            {
                var c7= Instantiate(EN4, new Vector3(39.06284f, 3.25f, 21.92084f), Quaternion.identity) as GameObject;
                ch = c7.GetComponent<CharecterBaseScript>();
                ch.Lv = Global.getRandomLv(15);
                enAi = ch.GetComponent<AI>();
                EN4s.Add(enAi);
                rstxishu += 0.1f;
            }
        }

        // Started by name, so it can also be stopped by name; the coroutine keeps restarting
        // itself until the level ends.
        StartCoroutine("levelOver");
    }

    /// <summary>
    /// Coroutine that waits 0.1 seconds and then checks for the end of the level. Victory is tested
    /// first, so if both outcomes hold on the same check, victory wins. Neither outcome branch
    /// restarts the coroutine, so checking stops once an outcome is reached.
    /// </summary>
    IEnumerator levelOver()
    {//是否结束关卡
        yield return new WaitForSeconds(0.1f);

        
        // most ends as 0 or 1, because the loop stops at the first enemy that is not a Swordsman,
        // HammerThrower or Cavalry. An empty Global.enemy also leaves it at 0 and counts as
        // victory.
        int most = 0;
        foreach (CharecterBaseScript ttt in Global.enemy)
        {//如果怪物只剩小兵，那么全部死亡，结束战斗
            if (ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry)
            {
                most++;
                break;
            }
        }


        if (most == 0)
        {//如果怪物只剩小兵
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                // Damage of 99999 finishes off the remaining minions.
                ttt.behit(99999, null, null, Resist.Physical);
            }
            // Slows time and tweens the camera field of view to 10. WaitForSeconds runs on scaled
            // time, so the 0.6-second wait at timeScale 0.2 lasts about 3 real seconds.
            Time.timeScale = 0.2f;
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1;
            // Restores normal speed and tweens the field of view back to Global.maxdistance;
            // HPBar1Tweenb receives each tweened value.
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);

            // Global.islevelOver makes the result screen appear only once, even if another path
            // reaches this point.
            if (Global.islevelOver == false)
            {
                Global.islevelOver = true;

                Victor v = ((UnityEngine.GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
                // Money and experience are scaled by rstxishu and truncated. For example, if
                // LevelOverGetMoney returned 100 and rstxishu were 1.3, getMoney would be 130.
                int getMoney =(int) (Global.LevelOverGetMoney(200,88) * rstxishu);
                int getExp = (int)(Global.LevelOverGetMoney(120,98) * rstxishu);
                int averyexp = getExp;
                int jessiexp = getExp;
                int aaronexp = getExp;
                // A hero whose death counter is above zero gets 80% experience, truncated: 125
                // becomes 100 and 99 becomes 79.
                if(Global.AveryDeath > 0)
                {
                    averyexp = (int)(averyexp * 0.8);
                }
                if (Global.JessieDeath > 0)
                {
                    jessiexp = (int)(jessiexp * 0.8);
                }
                if (Global.AaronDeath > 0)
                {
                    aaronexp = (int)(aaronexp * 0.8);
                }
                List<int> nn = new List<int>();
                for (int i = 0; i < 5; i++)
                {
                    // r is 0–9999, so per roll getoverItems(1,2) has a 0.1% chance (r < 10),
                    // getoverItems(1,1) 0.4% (10–49) and getoverItems(1,0) 1.5% (50–199). A roll
                    // that hits replaces nn, and a miss leaves it unchanged.
                    int r = UnityEngine.Random.Range(0, 10000);
                    if (r < 10)
                    {
                        nn = Global.getoverItems(1,2);
                    }
                    else if (r < 50)
                    {
                        nn = Global.getoverItems(1, 1);
                    }
                    else if (r < 200)
                    {
                        nn = Global.getoverItems(1,0);
                    }
                }
                // Hands the three experience values, the money and the item list to the Victor UI.
                v.init(averyexp, jessiexp, aaronexp, getMoney, nn);
            }
        }
        else if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0)
        {
            // Reached only when victory was not found and all three spawned heroes have HPValue at
            // or below zero. Remaining team members are finished off, skipping null entries,
            // before the same slow-motion zoom and a single Lose UI.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript ttt in Global.myteam)
            {
                if (ttt != null)
                {
                    ttt.behit(99999, null, null, Resist.Physical);
                }
            };
            Time.timeScale = 0.2f;
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1;
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            if (Global.islevelOver == false)
            {
                Global.islevelOver = true;
                Instantiate(Resources.Load("UI/Lose"));
            }

        }
        else
        {
            //如果没结束继续调用这个函数 一直检查终止条件
            StartCoroutine("levelOver");
        }
    }

    /// <summary>
    /// Callback named in the iTween onUpdate hashes; it receives each interpolated value and
    /// applies it as the camera field of view.
    /// </summary>
    void HPBar1Tweenb(float val)
    {
        cm.cam.fieldOfView = val;
    }

}
