/*
 * Runs one level: it places the three heroes, farms and temples, then schedules enemy waves,
 * watches for defeat and victory, and hands out rewards. Start resets the shared Global lists,
 * spawns everything and launches three coroutines. timeline raises team C's Daomi value and starts
 * the spawn loops at fixed times, gameTime stops those loops after 320 seconds, and CheckDeath
 * polls for the loss. Each spawn loop calls addEnemy on a random interval, and timeline finally
 * starts levelOver, which polls for an empty enemy list. Both end sequences slow time, zoom the
 * camera through HPBar1Tweenb and share Global.islevelOver, so only one result screen appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class storyLine1_5 : MonoBehaviour
{
    public string NowLevel;
    public CameraScript cm;
    public CharecterBaseScript Avery;
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;
    public GameObject Temple;
    public GameObject Farm;
    public GameObject EN1;
    public GameObject EN2;
    public GameObject EN3;
    public GameObject EN1boss2;
    public GameObject EN4;
    public GameObject EN5;
    /// <summary>
    /// Assigned to Global.RallyPoint in Start as the same list object.
    /// </summary>
    public List<BoxCollider> RallyPoint;
    AI enAi;
    GlobaAI GAI;
    BuildTempleAI[] temAI;
    public bool chubinflish = false;
    Vector3 ramdve3;
    /// <summary>
    /// Multiplier on victory money and experience; at 1 they are unchanged.
    /// </summary>
    float rstxishu = 1;
    List<AI> EN5s = new List<AI>();
    List<AI> EN1sBoss2 = new List<AI>();
    List<AI> EN4s = new List<AI>();
    EN1Boss2Script ensbs2;
    public Vector3[] MonsterPiont = new Vector3[35];
    void Awake()
    {
        // Requires a scene object named MainCamera carrying a CameraScript; its cam is the camera
        // whose field of view the end sequences animate.
        cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
        cm.transform.position = new Vector3(-32.10062f, 65f, -57.50155f);
    }
    void Start()
    {
        Global.Team = TeamEnum.A;
        // Clearing the shared lists first keeps heroes, buildings and enemies from a previous
        // level out of this level's checks.
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        Global.RallyPoint.Clear();
        Global.RallyPoint = RallyPoint;
        Global.NowLevel = NowLevel;
        GAI = this.GetComponent<GlobaAI>();
        GameObject usrObj1 = (GameObject)GameObject.Instantiate(Avery.gameObject, new Vector3(-24.61574f, 3.25f, 13.14087f), Quaternion.identity);
        // Each hero field is replaced with the spawned copy, so CheckDeath reads the heroes in the
        // scene rather than the prefabs.
        Avery = usrObj1.GetComponent<CharecterBaseScript>();
        GameObject usrObj2 = (GameObject)GameObject.Instantiate(Jessie.gameObject, new Vector3(-28.53568f, 3.25f, 18.49502f), Quaternion.identity);
        Jessie = usrObj2.GetComponent<CharecterBaseScript>();
        GameObject usrObj3 = (GameObject)GameObject.Instantiate(Aaron.gameObject, new Vector3(-30.2528f, 3.25f, 11.05727f), Quaternion.identity);
        Aaron = usrObj3.GetComponent<CharecterBaseScript>();

        GameObject.Instantiate(Farm, new Vector3(-38.89782f, -0.1599998f, 34.25305f), Quaternion.identity);
        GameObject.Instantiate(Farm, new Vector3(-43.54696f, -0.1870747f, 29.90878f), Quaternion.identity);
        GameObject.Instantiate(Farm, new Vector3(-34.46411f, -0.1871548f, 29.77418f), Quaternion.identity);
        GameObject.Instantiate(Farm, new Vector3(-39.11325f, -0.3211117f, 25.42991f), Quaternion.identity);
        GameObject.Instantiate(Farm, new Vector3(-43.65171f, -0.1871548f, 20.82603f), Quaternion.identity);
        GameObject.Instantiate(Farm, new Vector3(-34.42186f, -0.334837f, 21.01128f), Quaternion.identity);
        GameObject.Instantiate(Farm, new Vector3(-39.2211f, -0.4971504f, 16.75736f), Quaternion.identity);

        // This first temple gets no owner here; the five below are given to team C through preown
        // and Occupying.
        GameObject.Instantiate(Temple, new Vector3(-25.97842f, -0.1589489f, 28.49993f), Quaternion.identity);
        bulidScript zhucheng1 = ((GameObject)GameObject.Instantiate(Temple, new Vector3(158.7309f, -0.1589489f, 21.67924f), Quaternion.identity)).GetComponent<bulidScript>();
        zhucheng1.preown = TeamEnum.C;
        zhucheng1.Occupying();

        bulidScript tianguan1 = ((GameObject)GameObject.Instantiate(Temple, new Vector3(147.7411f, -0.1589489f, 5.136826f), Quaternion.identity)).GetComponent<bulidScript>();
        tianguan1.preown = TeamEnum.C;
        tianguan1.Occupying();

        bulidScript tianguan2 = ((GameObject)GameObject.Instantiate(Temple, new Vector3(147.7411f, -0.1589489f, 41.09247f), Quaternion.identity)).GetComponent<bulidScript>();
        tianguan2.preown = TeamEnum.C;
        tianguan2.Occupying();

        bulidScript tianguan3 = ((GameObject)GameObject.Instantiate(Temple, new Vector3(130.3423f, -0.1589489f, 1.632172f), Quaternion.identity)).GetComponent<bulidScript>();
        tianguan3.preown = TeamEnum.C;
        tianguan3.Occupying();

        bulidScript tianguan4 = ((GameObject)GameObject.Instantiate(Temple, new Vector3(126.0383f, -0.1589489f, 41.09247f), Quaternion.identity)).GetComponent<bulidScript>();
        tianguan4.preown = TeamEnum.C;
        tianguan4.Occupying();

        chubinflish = false;
        StartCoroutine("timeline");
        StartCoroutine("gameTime");
        StartCoroutine("CheckDeath");
    }
    IEnumerator gameTime()
    {
        // The waits in timeline add up to 261 seconds, so by 320 every spawn loop it can start has
        // begun; stopping them here ends the waves while levelOver keeps polling.
        yield return new WaitForSeconds(320);
        StopCoroutine("addEN1");
        StopCoroutine("addEN2");
        StopCoroutine("addEN3");
        StopCoroutine("timeline");
        StopCoroutine("En1Boss2");
        StopCoroutine("addEN5"); StopCoroutine("addEN4");
    }
    IEnumerator timeline()
    {
        int daomi = 200;
        // After 21 seconds every BuildTempleAI in the scene gets both fields set to negative
        // values, then team C's Daomi starts at 200.
        yield return new WaitForSeconds(21);
        temAI = (BuildTempleAI[])FindObjectsOfType(typeof(BuildTempleAI));
        foreach (BuildTempleAI tmm in temAI)
        {
            if (tmm != null) { tmm.lengqueCavalry = -100; tmm.lengquehammer = -99999; }
        }
        Global.Daomi[TeamEnum.C] = daomi;

        // Waves of the first two Global.Monsters start at 81 s, and the third only with
        // pinjunLevel 5 or more; the EN1boss2, EN5 and EN4 loops start at 81, 141 and 201 s, and
        // only with LevelUnlock 3 or more.
        yield return new WaitForSeconds(60);
        StartCoroutine("addEN1");
        StartCoroutine("addEN2");
        if (Global.pinjunLevel >= 5) { StartCoroutine("addEN3"); }
        if (Global.LevelUnlock >= 3) { StartCoroutine("En1Boss2"); }
        Global.Daomi[TeamEnum.C] = 300;
        yield return new WaitForSeconds(60);
        if (Global.LevelUnlock >= 3) { StartCoroutine("addEN5"); }
        Global.Daomi[TeamEnum.C] = 400;
        yield return new WaitForSeconds(60);
        if (Global.LevelUnlock >= 3) { StartCoroutine("addEN4"); }
        Global.Daomi[TeamEnum.C] = 600;
        yield return new WaitForSeconds(60);
        // At 261 s spawning is marked finished, which levelOver needs before it can declare
        // victory.
        Global.Daomi[TeamEnum.C] = 600;
        chubinflish = true;
        StartCoroutine("levelOver");
    }
    IEnumerator addEN1()
    {
        while (true)
        {
            // Each loop waits a random 10 to 14 seconds before every spawn, so the first enemy
            // arrives after that delay rather than at once.
            yield return new WaitForSeconds(Random.Range(10f, 14f));
            addEnemy(Global.Monsters[0]);
        }
    }
    IEnumerator addEN2()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(10f, 18f));
            addEnemy(Global.Monsters[1]);

        }
    }
    IEnumerator addEN3()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(20f, 40f));
            addEnemy(Global.Monsters[2]);
        }
    }
    IEnumerator addEN4()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(30f, 40f));
            addEnemy(EN4);

        }
    }
    IEnumerator addEN5()
    {
        while (true)
        {
            // The int 35 converts to float, so this call uses the float overload like the other
            // loops.
            yield return new WaitForSeconds(Random.Range(35, 55f));
            addEnemy(EN5);
        }
    }
    IEnumerator En1Boss2()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(50f, 75f));
            addEnemy(EN1boss2);
        }
    }
    void addEnemy(GameObject eny)
    {
        // The spawn point is random within x 133 to 150 and z about 10.6 to 26.5, at height 4.
        ramdve3 = new Vector3(Random.Range(133f, 150), 4, Random.Range(10.57851f, 26.53661f));
        CharecterBaseScript chac2 = ((GameObject)GameObject.Instantiate(eny, ramdve3, Quaternion.identity)).GetComponent<CharecterBaseScript>();

        // The level from Global.getRandomLv(15) and the navigation mask are set before the AI is
        // ordered to attack.
        chac2.Lv = Global.getRandomLv(15);
        chac2.NavAge.walkableMask = 12;
        // Spawned EN1Boss2 copies have isboss set to false.
        if (chac2.Chartcer == CharecterEnum.EN1Boss2)
        {
            ensbs2 = chac2.gameObject.GetComponent<EN1Boss2Script>();
            ensbs2.isboss = false;

        }
        AI ai = chac2.GetComponent<AI>();
        ai.GoAttack(true);

    }
    IEnumerator CheckDeath()
    {
        // Polls about once a frame: each run waits 0.01 s and, until all three heroes are at 0 HP
        // or less, starts a fresh copy of itself.
        yield return new WaitForSeconds(0.01f);
        if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0)
        {
            Global.iszhanting = true;
            foreach (CharecterBaseScript ttt in Global.myteam)
            {
                if (ttt != null)
                {
                    // Every remaining member of Global.myteam then takes 99999 damage with no
                    // attacker and no effect.
                    ttt.behit(99999, null, null, Resist.Physical);
                }

            }
            Global.cancaozuo = false;
            // WaitForSeconds uses scaled time, so the 0.6 s wait below lasts 3 real seconds at a
            // time scale of 0.2.
            Time.timeScale = 0.2f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1;
            // Zooms back out from a field of view of 10 to Global.maxdistance.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            // islevelOver guards the result screen, so whichever of loss or victory arrives first
            // is the only one shown.
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                GameObject.Instantiate(Resources.Load("UI/Lose"));
            }
        }
        else
        {
            StartCoroutine("CheckDeath");
        }
    }

    IEnumerator levelOver()
    {
        yield return new WaitForSeconds(0.01f);
        int most = 0;
        // most becomes 1 if Global.enemy holds any element and stays 0 when it is empty; the loop
        // stops after the first item.
        foreach (CharecterBaseScript ttt in Global.enemy)
        {
            most++;
            break;
        }
        if (most == 0 && chubinflish)
        {
            Global.iszhanting = true;
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                ttt.behit(99999, null, null, Resist.Physical);
            }
            Global.cancaozuo = false;
            Time.timeScale = 0.2f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                Victor v = ((GameObject)GameObject.Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
                // Money and experience come from Global.LevelOverGetMoney, scaled by rstxishu and
                // truncated to int.
                int getMoney = (int)(Global.LevelOverGetMoney(250, 98) * rstxishu);
                int getExp = (int)(Global.LevelOverGetMoney(150, 108) * rstxishu);

                int averyexp = getExp;
                int jessiexp = getExp;
                int aaronexp = getExp;
                // A hero with a recorded death gets 80% of the experience, e.g. 150 becomes 120.
                if (Global.AveryDeath > 0) { averyexp = (int)(averyexp * 0.8); }
                if (Global.JessieDeath > 0) { jessiexp = (int)(jessiexp * 0.8); }
                if (Global.AaronDeath > 0) { aaronexp = (int)(aaronexp * 0.8); }
                List<int> nn = new List<int>();
                for (int i = 0; i < 5; i++)
                {
                    // Five rolls from 0 to 9999: below 5 (0.05%) calls getoverItems with 2, 5 to
                    // 49 (0.45%) with 1, and 50 to 499 (4.5%) with 0, else nothing; each hit
                    // replaces nn, so the list passed on comes from the last roll that hit.
                    int r = Random.Range(0, 10000);
                    if (r < 5) { nn = Global.getoverItems(1, 2); }
                    else if (r < 50) { nn = Global.getoverItems(1, 1); }
                    else if (r < 500) { nn = Global.getoverItems(1, 0); }
                }
                v.init(averyexp, jessiexp, aaronexp, getMoney, nn);
            }
        }
        else
        {
            StartCoroutine("levelOver");
        }
    }
    /// <summary>
    /// Called by name through the iTween onUpdate parameter with each interpolated value, so
    /// renaming it stops both end sequences from zooming.
    /// </summary>
    void HPBar1Tweenb(float val)
    {
        cm.cam.fieldOfView = val;
    }
}
