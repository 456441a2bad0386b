/*
 * Sets up and runs one battle level. Start resets the shared Global lists, spawns the three heroes
 * (one of them, chosen at random, at a remote position), the farms, temples and crystals, and then
 * starts three coroutines. step1 spawns the enemy force and fills the per-prefab AI lists.
 * checkcry1 then keeps sending the first EN5 unit to occupy a crystal. levelOver polls every 0.1 s
 * until the enemies are beaten or all three heroes are down, then plays a slow-motion camera zoom
 * and shows the Victor or Lose UI. The rstxishu multiplier is adjusted during setup and scales the
 * victory rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyLine3_4 : MonoBehaviour
{
    /// <summary>
    /// Copied into Global.NowLevel in Start.
    /// </summary>
    public string NowLevel;
    public CameraScript cm;
    /// <summary>
    /// The hero fields start as the inspector's prefabs. Start overwrites each one with the spawned
    /// instance's component, so levelOver's HPValue checks read the live heroes.
    /// </summary>
    public CharecterBaseScript Avery;
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;
    public GameObject Temple;//神庙
    public GameObject Farm;//农场
    public GameObject Crystal; //水晶
    /// <summary>
    /// Ends up holding the last crystal spawned in Start, the one at (124.69, 49.13). checkcry1
    /// reads its preown.
    /// </summary>
    public bulidScript cry1;
    TBPan tbpan;
    public List<BoxCollider> RallyPoint;
    /// <summary>
    /// Scratch reference reused for each enemy spawned in step1.
    /// </summary>
    AI enAi;
    public GameObject EN1;
    public GameObject EN2;
    public GameObject EN3;
    public GameObject EN1boss2;
    public GameObject EN4;
    public GameObject EN5;
    public GameObject EN6;
     /// <summary>
     /// Both clouds are shown in Start and tweened outward over 8 s. Destroy removes them at 4 s,
     /// halfway through the move.
     /// </summary>
     public GameObject CloudLeft;
    public GameObject CloudRight;

    GlobaAI globAI;
    bulidScript bud;
    /// <summary>
    /// Reward multiplier applied to money and exp in levelOver. Each of the three optional
    /// home-side farms subtracts 0.05. Each of the four optional eastern farms adds 0.05. A second
    /// EN1 sent to occupy adds 0.1. The range is 0.85 to 1.3; for example, one home farm, two
    /// eastern farms and the EN1 give 1 - 0.05 + 0.1 + 0.1 = 1.15.
    /// </summary>
    float rstxishu = 1;
    /// <summary>
    /// Filled in step1, one list per enemy prefab. Of these, checkcry1 reads only EN5s.
    /// </summary>
    BetterList<AI> EN6s = new BetterList<AI>();
    BetterList<AI> EN5s = new BetterList<AI>();
    BetterList<AI> EN3s = new BetterList<AI>();
    BetterList<AI> EN2s = new BetterList<AI>();
    BetterList<AI> EN1s = new BetterList<AI>();
    BetterList<AI> EN4s = new BetterList<AI>();
    BetterList<AI> EN1boss2s = new BetterList<AI>();
    void Awake()
    {
        // Looks the camera up by object name and puts it at the level's opening view. levelOver
        // later tweens its cam.fieldOfView.
        cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
        cm.transform.position = new Vector3(73.29834f, 65, -47.9697f);
    }
    void Start()
    {
        globAI = GetComponent<GlobaAI>();
        // The int overload of Random.Range excludes the maximum, so jubiTime is 50–69 and
        // AttackTime is 220–279.
        globAI.jubiTime = Random.Range(50, 70);
        globAI.AttackTime = Random.Range(220, 280);
        Global.Team = TeamEnum.A;
        // Clears the shared lists before the new level's objects spawn. Clear runs on the previous
        // RallyPoint list, which is then replaced by this level's list.
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        Global.RallyPoint.Clear();
        Global.RallyPoint = RallyPoint;
        Global.NowLevel = NowLevel;

        // posss holds a single position, so Random.Range(0, posss.Length) is always 0 and the
        // remote hero always lands at (163.91, -15.13).
        Vector3[] posss = { new Vector3(163.9127f, 3.25f, -15.13301f) };
        // bb is 0, 1 or 2 and picks which hero starts at the remote position: Avery, Jessie or
        // Aaron respectively. The other two spawn near home at fixed points.
        int bb = Random.Range(0, 3);
        if (bb == 0)
        {
            GameObject bf = (GameObject)Instantiate(Avery.gameObject, posss[Random.Range(0, posss.Length)], Quaternion.identity);
            Avery = bf.GetComponent<CharecterBaseScript>();

            bf = (GameObject)Instantiate(Jessie.gameObject, new Vector3(70.39573f, 3.25f, 30.83061f), Quaternion.identity);
            Jessie = bf.GetComponent<CharecterBaseScript>();

            bf = (GameObject)Instantiate(Aaron.gameObject, new Vector3(72.94609f, 3.25f, 37.71527f), Quaternion.identity);
            Aaron = bf.GetComponent<CharecterBaseScript>();


        }
        else if (bb == 1)
        {
            GameObject bf = (GameObject)Instantiate(Avery.gameObject, new Vector3(78.89177f, 3.25f, 31.86028f), Quaternion.identity);
            Avery = bf.GetComponent<CharecterBaseScript>();

            bf = (GameObject)Instantiate(Jessie.gameObject, posss[Random.Range(0, posss.Length)], Quaternion.identity);
            Jessie = bf.GetComponent<CharecterBaseScript>();

            bf = (GameObject)Instantiate(Aaron.gameObject, new Vector3(72.94609f, 3.25f, 37.71527f), Quaternion.identity);
            Aaron = bf.GetComponent<CharecterBaseScript>();


        }
        else
        {
            GameObject bf = (GameObject)Instantiate(Avery.gameObject, new Vector3(78.89177f, 3.25f, 31.86028f), Quaternion.identity);
            Avery = bf.GetComponent<CharecterBaseScript>();

            bf = (GameObject)Instantiate(Jessie.gameObject, new Vector3(70.39573f, 3.25f, 30.83061f), Quaternion.identity);
            Jessie = bf.GetComponent<CharecterBaseScript>();

            bf = (GameObject)Instantiate(Aaron.gameObject, posss[Random.Range(0, posss.Length)], Quaternion.identity);
            Aaron = bf.GetComponent<CharecterBaseScript>();

        }
        // Five farms near the home base are always spawned.
        Instantiate(Farm, new Vector3(70.39011f, -0.1094775f, 23.0852f), Quaternion.identity);
        Instantiate(Farm, new Vector3(74.73275f, -0.1094775f, 18.5003f), Quaternion.identity);
        Instantiate(Farm, new Vector3(79.39729f, -0.1094775f, 13.97468f), Quaternion.identity);
        Instantiate(Farm, new Vector3(79.39729f, -0.1094775f, 22.9517f), Quaternion.identity);
        Instantiate(Farm, new Vector3(70.16058f, -0.1094775f, 14.07112f), Quaternion.identity);



        // Random.Range(0, 10) < 4 is a 40% chance. Each optional home-side farm lowers the reward
        // multiplier.
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(65.82804f, -0.1094775f, 18.5003f), Quaternion.identity);
            rstxishu = rstxishu - 0.05f;

        }
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(83.7613f, -0.1094775f, 18.5003f), Quaternion.identity);
            rstxishu = rstxishu - 0.05f;

        }

        // A fixed group of four farms near the remote hero's start. The optional fifth farm of
        // this group also lowers rstxishu.
        Instantiate(Farm, new Vector3(159.7792f, -0.0779891f, -20.80166f), Quaternion.identity);
        Instantiate(Farm, new Vector3(155.1138f, -0.0779891f, -25.30291f), Quaternion.identity);
        Instantiate(Farm, new Vector3(164.2158f, -0.0779891f, -25.27252f), Quaternion.identity);
        Instantiate(Farm, new Vector3(159.5505f, -0.0779891f, -29.77377f), Quaternion.identity);
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(167.0386f, -0.1094775f, -18.8585f), Quaternion.identity);
            rstxishu = rstxishu - 0.05f;

        }

        // Eight fixed farms in the eastern enemy area. Each of the four optional farms below
        // raises rstxishu by 0.05 at a 40% chance.
        Instantiate(Farm, new Vector3(152.61f, -0.0779891f, 56.81551f), Quaternion.identity);
        Instantiate(Farm, new Vector3(157.0129f, -0.0779891f, 52.29058f), Quaternion.identity);
        Instantiate(Farm, new Vector3(161.3723f, -0.0779891f, 47.91472f), Quaternion.identity);
        Instantiate(Farm, new Vector3(166.1016f, -0.0779891f, 52.40041f), Quaternion.identity);
        Instantiate(Farm, new Vector3(170.767f, -0.0779891f, 56.90166f), Quaternion.identity);
        Instantiate(Farm, new Vector3(166.2496f, -0.0779891f, 61.17117f), Quaternion.identity);
        Instantiate(Farm, new Vector3(161.8582f, -0.0779891f, 65.72858f), Quaternion.identity);
        Instantiate(Farm, new Vector3(157.2424f, -0.0779891f, 61.30467f), Quaternion.identity);

        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(170.953f, -0.0779891f, 65.58349f), Quaternion.identity);
            rstxishu = rstxishu + 0.05f;

        }
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(161.5851f, -0.0779891f, 56.71976f), Quaternion.identity);
            rstxishu = rstxishu + 0.05f;

        }
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(147.8621f, -0.0779891f, 52.38947f), Quaternion.identity);
            rstxishu = rstxishu + 0.05f;

        }
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(165.7511f, -0.0779891f, 43.42174f), Quaternion.identity);
            rstxishu = rstxishu + 0.05f;

        }

        // Three temples, one near each farm area.
        Instantiate(Temple, new Vector3(63.97533f, 0.1285419f, 31.43591f), Quaternion.identity);
        Instantiate(Temple, new Vector3(136.4212f, -0.008756638f, 51.95144f), Quaternion.identity);
        Instantiate(Temple, new Vector3(150.5155f, 0.1003361f, -13.28125f), Quaternion.identity);

        // bud is reused for each of the four crystals. Every crystal's Lv is set to
        // Global.pinjunLevel before the reference moves on.
        bud = ((GameObject)Instantiate(Crystal, new Vector3(84.21703f, 3.52043f, 38.44175f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        bud = ((GameObject)Instantiate(Crystal, new Vector3(163.0543f, 3.52043f, -5.790949f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        bud = ((GameObject)Instantiate(Crystal, new Vector3(155.3692f, 3.52043f, 32.51635f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        bud = ((GameObject)Instantiate(Crystal, new Vector3(124.6872f, 3.52043f, 49.133f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        cry1 = bud;


        CloudLeft.SetActive(true);
        CloudRight.SetActive(true);
        iTween.MoveTo(CloudLeft, new Vector3(-97.56042f, 43.33617f, 28.9617f), 8f);
        iTween.MoveTo(CloudRight, new Vector3(211.3016f, 37.14396f, 37.14396f), 8f);
        Destroy(CloudLeft, 4f);
        Destroy(CloudRight, 4f);
        // The coroutines are started by name, and checkcry1 and levelOver restart themselves by
        // name. checkcry1 yields at once, so step1 has already filled EN5s before its first check.
        StartCoroutine("checkcry1");
        StartCoroutine("step1");
        StartCoroutine("levelOver");
    }
    /// <summary>
    /// Every 5–7 s (int Random.Range), the first EN5 is ordered to occupy a crystal, with a coin
    /// flip for GoOccupy's first argument. This happens only once Global.PlayTime passes 30 and
    /// cry1.preown is not TeamEnum.C. A destroyed EN5s[0] compares equal to null under Unity's
    /// overloaded ==, so it is skipped. Entries are never removed, so the loop keeps rescheduling
    /// while EN5s has any entry.
    /// </summary>
    IEnumerator checkcry1()
    {
        yield return new WaitForSeconds(Random.Range(5, 8));
        if (Global.PlayTime > 30 && cry1.preown != TeamEnum.C && EN5s.size > 0)
        {
            if (Random.Range(0, 2) == 0)
            {
                if (EN5s[0] != null)
                {
                    EN5s[0].GoOccupy(true, BulidingEnum.Crystal, true);
                }

            }
            else
            {
                if (EN5s[0] != null)
                {
                    EN5s[0].GoOccupy(false, BulidingEnum.Crystal, true);
                }
            }
        }

        if (EN5s.size > 0)
        {
            StartCoroutine("checkcry1");
        }

    }
    /// <summary>
    /// Spawns 21 enemies: 8 EN1, 4 EN2, 3 EN3, 2 EN4, 2 EN5 and 2 EN6. Each gets Lv from
    /// Global.getRandomLv(15) and is recorded in its prefab's list. Only the first EN1 is always
    /// sent to occupy.
    /// </summary>
    IEnumerator step1()
    {
        CharecterBaseScript enemy1 = ((GameObject)Instantiate(EN1, new Vector3(136.2065f, 3.25f, 49.27074f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);       
        enAi = enemy1.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.None, true);
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(145.8111f, 3.25f, 40.03218f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        // 30% chance (0–2 of 0–9). When the second EN1 is also sent out, the level pays 0.1 more
        // through rstxishu.
        if (Random.Range(0, 10) < 3)
        {
            enAi.GoOccupy(true, BulidingEnum.None, true);
            rstxishu = rstxishu + 0.1f;
        }
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(164.4661f, 3.25f, 43.75407f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(154.8615f, 3.25f, 50.98853f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);


        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(130.1398f, 3.25f, 51.7622f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(166.4958f, 3.25f, 60.42874f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);
        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(161.145f, 3.25f, 47.28398f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(134.9468f, 3.25f, 44.3727f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(142.9918f, 1.387189f, 53.40154f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);
        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(137.6709f, 1.387189f, 37.85509f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);
        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(140.676f, 1.387189f, 43.12117f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(150.9234f, 1.387189f, 38.35502f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(151.3193f, 3.236661f, 42.46609f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);
        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(153.5628f, 3.236661f, 46.20181f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);
        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(142.8903f, 3.236661f, 39.13147f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN4, new Vector3(144.4024f, 4.605678f, 49.46672f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN4s.Add(enAi);
        enemy1 = ((GameObject)Instantiate(EN4, new Vector3(158.3832f, 4.605678f, 46.22318f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN4s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN5, new Vector3(129.5313f, 3.25f, 48.2547f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN5s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN5, new Vector3(150.8477f, 3.25f, 33.31913f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN5s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN6, new Vector3(156.5246f, 3.40831f, 42.05167f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN6s.Add(enAi);
        enemy1 = ((GameObject)Instantiate(EN6, new Vector3(137.4639f, 3.40831f, 46.12109f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
         EN6s.Add(enAi);

        
        // Nothing follows this wait, so step1 ends after one pass.
        yield return new WaitForSeconds(1f); ;

    }
    /// <summary>
    /// Checked every 0.1 s by starting a fresh copy of itself. Victory is when every Global.enemy
    /// entry is a Swordsman, HammerThrower, Cavalry or Crystal. The loop breaks at the first other
    /// type found, so most is only ever 0 or 1.
    /// </summary>
    IEnumerator levelOver()
    {
        yield return new WaitForSeconds(0.1f);
        int most = 0;

        foreach (CharecterBaseScript ttt in Global.enemy)
        {
            if (ttt.Chartcer != CharecterEnum.Swordsman
                && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry && ttt.Chartcer != CharecterEnum.Crystal)
            {
                most++;
                break;
            }
        }

        if (most == 0)
        {
            // Sets the level-end flags before the forced kills. Any remaining enemies of the four
            // allowed types are killed with 99999 physical damage.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                ttt.behit(99999f, null, null, Resist.Physical);
            }
            // Slow motion at 0.2 time scale while the FOV zooms to 10 through HPBar1Tweenb.
            // WaitForSeconds uses scaled time, so 0.6 s lasts about 3 real seconds. The scale is
            // then reset and the FOV zooms back out to Global.maxdistance.
            Time.timeScale = 0.2f;
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", .3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1f;
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", .5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            // Global.islevelOver ensures the result screen is created only once, even if another
            // check reaches this point.
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                Victor v = ((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
                // Both rewards are scaled by rstxishu and truncated to int. For example, a base of
                // 1000 with rstxishu 0.9 gives 900.
                int getMoney = (int)(Global.LevelOverGetMoney(350, 78) * rstxishu);
                int getExp = (int)(Global.LevelOverGetMoney(250, 98) * rstxishu);
                int averyexp = getExp;
                int jessiexp = getExp;
                int aaronexp = getExp;
                // A hero who died at least once (a death count above 0) gets 80% of the exp. For
                // example, 900 becomes 720.
                if (Global.AveryDeath > 0)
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



                // Five rolls of 0–9999 each: below 50 is a 0.5% chance for getoverItems(1, 2),
                // 50–149 is 1% for (1, 1), and 150–349 is 2% for (1, 0). Each hit replaces nn
                // instead of appending, so the last successful roll decides the items. With no
                // hits, an empty list is passed.
                List<int> nn = new List<int>();
                for (int i = 0; i < 5; i++)
                {
                    int r = Random.Range(0, 10000);
                    if (r < 50)
                    {
                        nn = Global.getoverItems(1, 2);
                    }
                    else if (r < 150)
                    {
                        nn = Global.getoverItems(1, 1);
                    }
                    else if (r < 350)
                    {
                        nn = Global.getoverItems(1, 0);
                    }
                }
                // Hands the three per-hero exp values, the money and the item list to the Victor
                // UI.
                v.init(averyexp, jessiexp, aaronexp, getMoney, nn);

            }


        }
        else if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0)
        {
            // Defeat branch, reached only when all three spawned heroes are at 0 HP or below. The
            // remaining myteam members are killed, skipping null entries.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript ttt in Global.myteam)
            {
                if (ttt != null)
                {
                    ttt.behit(99999f, null, null, Resist.Physical);
                }
            }
            // Same slow-motion sequence as victory, except the zoom-in takes 0.5 s.
            Time.timeScale = 0.2f;
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", .5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1f;
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", .5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                // Shows the Lose UI. It is loaded from Resources and, unlike Victor, needs no init
                // call.
                Instantiate(Resources.Load("UI/Lose"));
            }

        }
        else
        {
            // Neither end condition holds yet, so the check runs again after another 0.1 s.
            StartCoroutine("levelOver");
        }

    }

    /// <summary>
    /// iTween's onUpdate callback for the ValueTo tweens in levelOver. Each tweened value becomes
    /// the camera's field of view.
    /// </summary>
    void HPBar1Tweenb(float val)
    {        
        cm.cam.fieldOfView = val;
    }
}
