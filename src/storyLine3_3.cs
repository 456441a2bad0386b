/*
 * Sets up and runs one battle level in which the player's three heroes (team A) face spawned enemy
 * squads. Awake positions the main camera. Start resets the shared Global lists, spawns heroes,
 * farms, temples and crystals, and starts three coroutines. step1 spawns the enemies into per-type
 * lists. checkcry1 keeps sending the first EN5 unit to occupy crystals. levelOver polls for
 * victory or defeat, then plays a slow-motion zoom and shows the result UI. The random optional
 * spawns adjust rstxishu, which scales the victory rewards, so spawning and reward code share that
 * field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyLine3_3 : MonoBehaviour {
    /// <summary>
    /// Copied into Global.NowLevel in Start.
    /// </summary>
    public string NowLevel;
    /// <summary>
    /// Set from the scene in Awake, so any value assigned in the Inspector is replaced.
    /// </summary>
    public CameraScript cm;
    /// <summary>
    /// Holds a prefab until Start, which replaces it with the spawned instance; levelOver reads
    /// HPValue from that instance.
    /// </summary>
    public CharecterBaseScript Avery;
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;
    public GameObject Temple;
    public GameObject Farm;
    public GameObject Crystal;
    /// <summary>
    /// Set in Start to the third crystal spawned, the one at (122.8, 4.9, 38.7); checkcry1 reads
    /// its preown.
    /// </summary>
    public bulidScript cry1;
    private TBPan tbpan;

    /// <summary>
    /// Handed to Global.RallyPoint in Start, so Global then refers to this same list object.
    /// </summary>
    public List<BoxCollider> RallyPoint;
    /// <summary>
    /// Temporary holder reused by step1 for the AI of each enemy it spawns.
    /// </summary>
    private AI enAi;
    public GameObject EN1;
    public GameObject EN2;
    public GameObject EN3;
    public GameObject EN1boss2;
    public GameObject EN4;
    public GameObject EN5;
    public GameObject EN6;
    public GameObject CloudLeft;
    public GameObject CloudRight;

    GlobaAI globAI;
    bulidScript bud;
    /// <summary>
    /// Per-type lists of spawned enemy AIs, filled only by step1; checkcry1 uses EN5s.
    /// </summary>
    BetterList<AI> EN6s=new BetterList<AI>();
    BetterList<AI> EN5s=new BetterList<AI>();
    BetterList<AI> EN3s=new BetterList<AI>();
    BetterList<AI> EN2s=new BetterList<AI>();
    BetterList<AI> EN1s = new BetterList<AI>();
    BetterList<AI> EN4s = new BetterList<AI>();
    BetterList<AI> EN1boss2s = new BetterList<AI>();
    /// <summary>
    /// Reward multiplier that starts at 1. Optional farms and enemy spawns adjust it, and levelOver
    /// multiplies money and experience by it. With no extras it stays 1.0. With both optional farms
    /// in the first cluster and nothing else it is 0.9. Its highest value is 2.11: the three farm
    /// extras in the second cluster add 0.15 and every optional enemy adds 0.96, with neither
    /// first-cluster farm spawned.
    /// </summary>
    float rstxishu = 1;

    void Awake()
    {
        // Awake runs before Start and levelOver, so cm is set before they use cm.cam.
        this.cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
        this.cm.transform.position = new Vector3(78.38979f,65f, -64.45035f);
    }

    // Use this for initialization
    void Start()
    {
        // GlobaAI must be on the same GameObject. Integer Random.Range excludes its maximum, so
        // jubiTime is 50–69 and AttackTime is 220–279.
        globAI = GetComponent<GlobaAI>();
        globAI.jubiTime = Random.Range(50,70);
        globAI.AttackTime = Random.Range(220,280);
        Global.Team = TeamEnum.A;
        // Clears the shared global lists before this level's units and buildings are created.
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        Global.RallyPoint.Clear();
        Global.RallyPoint = RallyPoint;
        Global.NowLevel =NowLevel;

        Vector3[] pos = new Vector3[] { (new Vector3(83.05992f,3.096329f,17.15126f)),(new Vector3(130.3761f,3.05962f,-28.10363f)) };
        // r is 0, 1 or 2 and picks which single hero spawns at one of the two random points in
        // pos. The other two heroes use fixed points. For example, r == 1 sends Jessie to pos[0]
        // or pos[1].
        int r = Random.Range(0, 3);
        if (r == 0)
        {
            GameObject tempAvery = (GameObject)Instantiate(Avery.gameObject, pos[Random.Range(0,pos.Length)], Quaternion.identity) as GameObject;
            Avery = tempAvery.GetComponent<CharecterBaseScript>();

            GameObject tempJessie = (GameObject)Instantiate(Jessie.gameObject, new Vector3(71.58354f,2.909989f,12.11475f), Quaternion.identity) as GameObject;
            Jessie = tempJessie.GetComponent<CharecterBaseScript>();

            GameObject tempAaron = (GameObject)Instantiate(Aaron.gameObject, new Vector3(75.3531f,2.977386f,17.48265f), Quaternion.identity) as GameObject;
            Aaron = tempAaron.GetComponent<CharecterBaseScript>();
        }
        else if (r == 1)
        {
            GameObject tempAvery = (GameObject)Instantiate(Avery.gameObject, new Vector3(80.77045f,3.096329f,11.31027f), Quaternion.identity) as GameObject;
            Avery = tempAvery.GetComponent<CharecterBaseScript>();

            GameObject tempJessie = (GameObject)Instantiate(Jessie.gameObject, pos[Random.Range(0, pos.Length)], Quaternion.identity) as GameObject;
            Jessie = tempJessie.GetComponent<CharecterBaseScript>();

            GameObject tempAaron = (GameObject)Instantiate(Aaron.gameObject, new Vector3(75.3531f,2.977386f,17.48265f), Quaternion.identity) as GameObject;
            Aaron = tempAaron.GetComponent<CharecterBaseScript>();
        }else{
            GameObject tempAvery = (GameObject)Instantiate(Avery.gameObject, new Vector3(80.77045f,3.096329f,11.31027f), Quaternion.identity) as GameObject;
            Avery = tempAvery.GetComponent<CharecterBaseScript>();

            GameObject tempJessie = (GameObject)Instantiate(Jessie.gameObject, new Vector3(71.58354f,2.909989f,12.11475f), Quaternion.identity) as GameObject;
            Jessie = tempJessie.GetComponent<CharecterBaseScript>();

            GameObject tempAaron = (GameObject)Instantiate(Aaron.gameObject, pos[Random.Range(0, pos.Length)], Quaternion.identity) as GameObject;
            Aaron = tempAaron.GetComponent<CharecterBaseScript>();
        }


        // Five farms always spawn in the first cluster.
        Instantiate(Farm, new Vector3(65.72167f,-0.07800293f,33.46794f), Quaternion.identity);
        Instantiate(Farm, new Vector3(70.01709f,-0.07800293f,28.9047f), Quaternion.identity);
        Instantiate(Farm, new Vector3(74.63121f,-0.07800293f,33.24537f), Quaternion.identity);
        Instantiate(Farm, new Vector3(65.36681f,-0.07800293f,24.62831f), Quaternion.identity);
        Instantiate(Farm, new Vector3(74.35248f,-0.07800293f,24.40518f), Quaternion.identity);

        // Random.Range(0,10) < 4 passes for 0–3, a 40% chance. Each extra farm here lowers
        // rstxishu by 0.05.
        if (Random.Range(0,10) < 4)
        {
            Instantiate(Farm, new Vector3(61.07728f,-0.07800293f,29.20672f), Quaternion.identity);
            rstxishu -= 0.05f;
        }
        if (Random.Range(0,10) < 4)
        {
            Instantiate(Farm, new Vector3(79.04767f,-0.07800293f,28.8286f), Quaternion.identity);
            rstxishu -= 0.05f;
        }

        // Ten farms always spawn in the second cluster.
        Instantiate(Farm, new Vector3(137.3109f,1.402416f,51.60378f), Quaternion.identity);
        Instantiate(Farm, new Vector3(146.2204f,1.402416f,51.38121f), Quaternion.identity);
        Instantiate(Farm, new Vector3(141.6063f,1.350512f,47.04055f), Quaternion.identity);
        Instantiate(Farm, new Vector3(150.6614f,1.350512f,46.76926f), Quaternion.identity);
        Instantiate(Farm, new Vector3(145.9417f,1.350512f,42.54103f), Quaternion.identity);
        Instantiate(Farm, new Vector3(154.9591f,1.350512f,42.44411f), Quaternion.identity);
        Instantiate(Farm, new Vector3(150.5249f,1.350512f,38.03393f), Quaternion.identity);
        Instantiate(Farm, new Vector3(132.6703f,1.350512f,47.12843f), Quaternion.identity);
        Instantiate(Farm, new Vector3(136.956f,1.350512f,42.76416f), Quaternion.identity);
        Instantiate(Farm, new Vector3(127.9849f,1.350512f,42.81955f), Quaternion.identity);
        // Each of the three 40% extra farms in this cluster raises rstxishu by 0.05.
        if (Random.Range(0,10) < 4)
        {
            Instantiate(Farm, new Vector3(123.5986f,1.402416f,47.41177f), Quaternion.identity);
            rstxishu += 0.05f;
        }
        if (Random.Range(0,10) < 4)
        {
            Instantiate(Farm, new Vector3(123.2942f,1.402416f,38.42109f), Quaternion.identity);
            rstxishu += 0.05f;
        }
        if (Random.Range(0,10) < 4)
        {
            Instantiate(Farm, new Vector3(132.4159f,1.402416f,38.42109f), Quaternion.identity);
            rstxishu += 0.05f;
        }

        // Four more farms always spawn in a third cluster.
        Instantiate(Farm, new Vector3(121.0436f,0.003877521f,-32.99207f), Quaternion.identity);
        Instantiate(Farm, new Vector3(125.3135f,0.003877521f,-37.54927f), Quaternion.identity);
        Instantiate(Farm, new Vector3(116.4277f,0.003877521f,-37.41113f), Quaternion.identity);
        Instantiate(Farm, new Vector3(120.8061f,0.003877521f,-41.80417f), Quaternion.identity);




        Instantiate(Temple, new Vector3(60.3585f,-0.05772972f,19.55534f), Quaternion.identity);
        Instantiate(Temple, new Vector3(143.4467f,1.362816f,35.69695f), Quaternion.identity);

        // Spawns three crystals, each set to Global.pinjunLevel. bud is overwritten each time, so
        // cry1 ends up as the last one.
        bud = ((GameObject)Instantiate(Crystal, new Vector3(82.88815f,3.499903f,25.39369f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        bud = ((GameObject)Instantiate(Crystal, new Vector3(142.6108f,3.499903f,-12.47491f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        bud = ((GameObject)Instantiate(Crystal, new Vector3(122.8371f,4.930975f,38.70995f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        cry1 = bud;

        CloudLeft.SetActive(true);
        CloudRight.SetActive(true);
        // The clouds tween for 8 seconds but are destroyed after 4, so they are removed partway
        // through the move.
        iTween.MoveTo(CloudLeft, new Vector3(-26.44756f,42.22246f,37.1524f), 8);
        iTween.MoveTo(CloudRight, new Vector3(257.156f,21.57914f,14.22906f), 8);
        Destroy(CloudLeft, 4);
        Destroy(CloudRight, 4);


        // The coroutines are started by name, so the strings must match the method names.
        // checkcry1 yields before it reads EN5s, and step1 runs synchronously up to its final
        // yield. So EN5s already holds at least one AI when checkcry1 resumes.
        StartCoroutine("checkcry1");
        StartCoroutine("step1");
        StartCoroutine("levelOver");
    }

    /// <summary>
    /// Every 5–7 seconds, once play time exceeds 30 and cry1 is not recorded as owned by team C,
    /// sends the first EN5 unit to occupy a crystal. The first GoOccupy argument is chosen by a
    /// coin flip. It restarts itself by name while EN5s is non-empty; nothing in this class removes
    /// entries.
    /// </summary>
    IEnumerator checkcry1()
    {
        yield return new WaitForSeconds(Random.Range(5,8));
        if (Global.PlayTime > 30 && cry1.preown != TeamEnum.C && EN5s.size > 0)
        {
            if (Random.Range(0,2)==0)
            {
                // A destroyed Unity object compares equal to null here, which skips units that
                // have died.
                if(EN5s[0]!=null)
                EN5s[0].GoOccupy(true, BulidingEnum.Crystal, true);
            }
            else
            {
                if (EN5s[0] != null)
                    EN5s[0].GoOccupy(false, BulidingEnum.Crystal, true);
            }
        }
        if (EN5s.size > 0)
        {
            StartCoroutine("checkcry1");
        }
    }

    /// <summary>
    /// Spawns the enemy force, each unit at a level from Global.getRandomLv(15). Each unit's AI is
    /// added to the list for its type. The fixed counts are 5 EN1, 4 EN2, 3 EN3 and one each of
    /// EN4, EN5 and EN6. Each optional unit has a 30% chance (Range(0,10) &lt; 3) and raises
    /// rstxishu by an amount set per type.
    /// </summary>
    IEnumerator step1()
    {
        CharecterBaseScript temp1;
        temp1 = ((GameObject)Instantiate(EN1, new Vector3(157.5396f,4.378393f,40.11621f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        // Only this first EN1 is given an occupy order at spawn; the others keep whatever default
        // the AI has.
        enAi.GoOccupy(true, BulidingEnum.None, true);
        EN1s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN1, new Vector3(132.2389f,4.378393f,47.26759f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN1s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN1, new Vector3(140.5505f,4.378393f,46.65338f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN1s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN1, new Vector3(137.5471f,4.378393f,50.17645f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN1s.Add(enAi);
        
        temp1 = ((GameObject)Instantiate(EN1, new Vector3(142.5393f,4.378393f,51.0881f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN1s.Add(enAi);

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN1, new Vector3(140.5393f,4.378393f,50.0881f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN1s.Add(enAi);
            // Each optional EN1 adds 0.03, so all three add 0.09.
            rstxishu += 0.03f;
        }

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN1, new Vector3(145.5393f,4.378393f,56.0881f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN1s.Add(enAi);
            rstxishu += 0.03f;
        }

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN1, new Vector3(146.5393f,4.378393f,58.0881f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN1s.Add(enAi);
            rstxishu += 0.03f;
        }

        temp1 = ((GameObject)Instantiate(EN2, new Vector3(147.5707f,3.092088f,48.11869f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN2s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN2, new Vector3(147.5707f,3.092088f,42.6462f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN2s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN2, new Vector3(127.3704f,3.092088f,42.6462f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN2s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN2, new Vector3(135.3637f,3.092088f,42.95374f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN2s.Add(enAi);

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN2, new Vector3(138.3637f,3.092088f,43.95374f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN2s.Add(enAi);
            // Optional EN2 units add 0.06 each.
            rstxishu += 0.06f;
        }

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN2, new Vector3(140.3637f,3.092088f,44.95374f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN2s.Add(enAi);
            rstxishu += 0.06f;
        }

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN2, new Vector3(142.3637f,3.092088f,46.95374f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN2s.Add(enAi);
            rstxishu += 0.06f;
        }

        temp1 = ((GameObject)Instantiate(EN3, new Vector3(151.3077f,4.224641f,45.46964f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN3s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN3, new Vector3(144.7751f,4.224641f,45.46964f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN3s.Add(enAi);

        temp1 = ((GameObject)Instantiate(EN3, new Vector3(132.028f,4.224641f,44.04948f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN3s.Add(enAi);

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN3, new Vector3(135.028f,4.224641f,44.04948f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN3s.Add(enAi);
            // Optional EN3 units add 0.09 each.
            rstxishu += 0.09f;
        }

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN3, new Vector3(140.028f,4.224641f,48.04948f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN3s.Add(enAi);
            rstxishu += 0.09f;
        }

        temp1 = ((GameObject)Instantiate(EN4, new Vector3(150.2495f,5.467346f,53.21613f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN4s.Add(enAi);

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN4, new Vector3(155.2495f,5.467346f,55.21613f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN4s.Add(enAi);
            // The optional EN4 adds 0.12.
            rstxishu += 0.12f;
        }

        temp1 = ((GameObject)Instantiate(EN5, new Vector3(131.3928f,4.522095f,39.84566f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        // This EN5 always spawns, so EN5s[0] exists for checkcry1.
        EN5s.Add(enAi);

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN5, new Vector3(135.3928f,4.522095f,42.84566f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN5s.Add(enAi);
            rstxishu += 0.09f;
        }

        temp1 = ((GameObject)Instantiate(EN6, new Vector3(125.0733f,4.580801f,47.29019f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        temp1.Lv = Global.getRandomLv(15);
        enAi = temp1.GetComponent<AI>();
        EN6s.Add(enAi);

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN6, new Vector3(128.0733f,4.522095f,48.29019f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN6s.Add(enAi);
            // Optional EN6 units add the most, 0.15 each, for up to 0.30.
            rstxishu += 0.15f;
        }

        if (Random.Range(0,10) < 3)
        {
            temp1 = ((GameObject)Instantiate(EN6, new Vector3(135.0733f,4.522095f,52.29019f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            temp1.Lv = Global.getRandomLv(15);
            enAi = temp1.GetComponent<AI>();
            EN6s.Add(enAi);
            rstxishu += 0.15f;
        }

        // The coroutine ends one second after spawning; nothing follows the wait.
        yield return new WaitForSeconds(1);

    }


    /// <summary>
    /// Polls every 0.1 seconds by restarting itself. Victory is checked first, so if both
    /// conditions hold in the same poll, victory wins. Global.islevelOver stops a second result
    /// screen from being created.
    /// </summary>
    IEnumerator levelOver()
    {
        yield return new WaitForSeconds(0.1f);
        int most = 0;
        // most becomes 1 at the first enemy that is not a Swordsman, HammerThrower, Cavalry or
        // Crystal, and the loop stops there. most == 0 therefore means only those four kinds
        // remain, or Global.enemy is empty.
        foreach (CharecterBaseScript ttt in Global.enemy)
        {
            if (ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry && ttt.Chartcer != CharecterEnum.Crystal)
            {
                most++;
                break;
            }
        }

        if (most == 0)
        {
            // Victory path. Stops the fight, applies 99999 damage to each remaining enemy, then
            // plays the zoom effect.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                ttt.behit(99999,null,null,Resist.Physical);
            }

            // WaitForSeconds uses scaled time, so at timeScale 0.2 the 0.6 s wait lasts about 3
            // real seconds. The FOV tween calls HPBar1Tweenb by name on this GameObject.
            Time.timeScale = 0.2f;
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1;
            // Zooms back out from FOV 10 to Global.maxdistance at normal speed.
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);

            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                Victor v = ((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();

                // Base money and experience are scaled by rstxishu and truncated to int. For
                // example, a base of 300 with rstxishu 1.15 gives (int)344.99… = 344, because 1.15
                // is not exact in float.
                int getMoney = (int)(Global.LevelOverGetMoney(350, 78) * rstxishu);
                int getExp = (int)(Global.LevelOverGetMoney(150, 98) * rstxishu);
                int averyexp = getExp;
                int jessiexp = getExp;
                int aaronexp = getExp;
                // A hero with any recorded death gets 80% of the experience, truncated. For
                // example, 200 becomes 160.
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
                List<int> nn = new List<int>();
                // Makes five rolls from 0–9999. Below 50 (0.5%) calls getoverItems(1, 2), below
                // 150 (1%) calls (1, 1), and below 350 (2%) calls (1, 0). Each hit replaces nn, so
                // only the last successful roll's list reaches init. If no roll hits, nn stays
                // empty.
                for (int i = 0; i < 5; i++)
                {
                    int r = Random.Range(0,10000);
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
                // Sends each hero's experience, the money and the item list to the spawned Victor
                // UI.
                v.init(averyexp, jessiexp, aaronexp, getMoney, nn);

            }

        }
        else if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0)
        {
            // Defeat path, taken only when all three spawned heroes have HPValue ≤ 0. It applies
            // 99999 damage to each non-null member of Global.myteam, then plays the same zoom.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript ttt in Global.myteam)
            {
                if (ttt != null)
                {
                    ttt.behit(99999,null,null,Resist.Physical);
                }
            }

            Time.timeScale = 0.2f;
            // The first zoom takes 0.5 s here, against 0.3 s on the victory path; the wait lengths
            // match.
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1;
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                // Loads and spawns the Lose UI from Resources. Unlike victory, no rewards are
                // computed.
                Instantiate(Resources.Load("UI/Lose"));
            }
        }
        else
        {
            // Neither outcome yet, so a fresh levelOver starts, which waits 0.1 s before checking
            // again.
            StartCoroutine("levelOver");
        }
    }

    /// <summary>
    /// onUpdate target for the iTween.ValueTo calls, which pass the interpolated value each frame;
    /// the method name must match the "HPBar1Tweenb" string.
    /// </summary>
    void HPBar1Tweenb(float val)
    {
        cm.cam.fieldOfView = val;
    }
}
