/*
 * Runs one level. Awake places the camera, and Start spawns the three heroes, resets the shared
 * Global collections and scatters farms and temples in two clusters (one near x≈10 and one near
 * x≈150). Some of those buildings appear only by chance. Start then launches two coroutines: step1
 * spawns the enemy force around x≈120–160, and levelOver polls every 0.1 s for victory or defeat.
 * Every optional building or enemy nudges rstxishu up or down, and that value scales the money and
 * experience paid out on victory.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
public class storyLine2_3 : MonoBehaviour
{
    public string NowLevel;
    public CameraScript cm;
    public CharecterBaseScript Avery;
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;
    public GameObject Temple;
    public GameObject Farm;
    TBPan tbpan;
    public List<BoxCollider> RallyPoint;
    /// <summary>
    /// Scratch reference that is overwritten with the AI of each enemy as step1 spawns it; it only
    /// ever holds the most recent one.
    /// </summary>
    AI enAi;
    public GameObject EN1;
    public GameObject EN2;
    public GameObject EN3;
    public GameObject EN1boss2;
    public GameObject EN4;
    public GameObject EN5;
    /// <summary>
    /// Reward multiplier, starting at 1. Optional extras in the first cluster subtract from it,
    /// while optional extras in the second cluster and optional enemies add to it. It ranges from
    /// about 0.65 (every first-cluster extra and nothing else) to about 1.9 (no first-cluster extra
    /// and every other extra, including the occupying fourth EN1).
    /// </summary>
    float rstxishu = 1f;
    /// <summary>
    /// These lists group the AI components of spawned enemies by the prefab they came from; step1
    /// is what fills them.
    /// </summary>
    List<AI> EN5s = new List<AI>();
    List<AI> EN3s = new List<AI>();
    List<AI> EN2s = new List<AI>();
    List<AI> EN1s = new List<AI>();
    List<AI> EN4s = new List<AI>();
    List<AI> EN1boss2s = new List<AI>();
    /// <summary>
    /// Looked up in Start on this same GameObject, so the level object must carry a GlobaAI
    /// component.
    /// </summary>
    GlobaAI globAI;
    private void Awake()
    {
        // Awake runs before any Start, so the camera is positioned before anything spawns. cm is
        // kept for the field-of-view tweens in levelOver. If no object named MainCamera exists,
        // Find returns null and this line throws.
        cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
        cm.transform.position = new Vector3(13.5877f, 65f, -63.36538f);
    }
    // Use this for initialization
    void Start()
    {
        // Each hero field starts as a prefab reference and is replaced by the spawned instance's
        // component. This matters because levelOver reads HPValue from these fields, so it must
        // see the live characters, not the prefabs.
        GameObject Avery1 = (GameObject)Instantiate(Avery.gameObject, new Vector3(14.05106f, 10.96392f, 11.18026f), Quaternion.identity);
        Avery = Avery1.GetComponent<CharecterBaseScript>();
        GameObject Jessie1 = (GameObject)Instantiate(Jessie.gameObject, new Vector3(9.280769f, 11.37188f, 6.495949f), Quaternion.identity);
        Jessie = Jessie1.GetComponent<CharecterBaseScript>();
        GameObject Aaron1 = (GameObject)Instantiate(Aaron.gameObject, new Vector3(5.230705f, 11.33065f, 12.2938f), Quaternion.identity);
        Aaron = Aaron1.GetComponent<CharecterBaseScript>();
        globAI = base.GetComponent<GlobaAI>();
        // The integer overload of Random.Range excludes its upper bound, so jubiTime falls in
        // 50–79 and AttackTime in 250–359.
        globAI.jubiTime = UnityEngine.Random.Range(50, 80);
        globAI.AttackTime = UnityEngine.Random.Range(250, 360);
        // Shared static state is reset here before this level adds anything, so buildings, units
        // and rally points from a previous level are not carried over.
        Global.Team = TeamEnum.A;
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        // Clear empties the list object Global held before, then the next line swaps in this
        // component's inspector-assigned list.
        Global.RallyPoint.Clear();
        Global.RallyPoint = RallyPoint;
        Global.NowLevel = NowLevel;
        Instantiate(Farm, new Vector3(15.16006f, 7.776493f, 33.15519f), Quaternion.identity);
        Instantiate(Farm, new Vector3(10.9857f, 7.776493f, 28.57228f), Quaternion.identity);
        Instantiate(Farm, new Vector3(19.22467f, 7.776493f, 28.58014f), Quaternion.identity);
        Instantiate(Farm, new Vector3(15.16006f, 7.776493f, 23.93319f), Quaternion.identity);
        //bx1
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(10.93353f, 7.776493f, 37.32385f), Quaternion.identity);
            rstxishu -= 0.05f;
        }
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(19.4118f, 7.776493f, 19.64392f), Quaternion.identity);
            rstxishu -= 0.05f;
        }
        // These five farms in the lower half of the first cluster are always placed, while the two
        // guarded ones that follow are optional.
        Instantiate(Farm, new Vector3(8.727388f, 7.776493f, -2.601128f), Quaternion.identity);
        Instantiate(Farm, new Vector3(17.0378f, 7.776493f, -2.601128f), Quaternion.identity);
        Instantiate(Farm, new Vector3(13.01054f, 7.776493f, -7.176186f), Quaternion.identity);
        Instantiate(Farm, new Vector3(8.727388f, 7.776493f, -11.82314f), Quaternion.identity);
        Instantiate(Farm, new Vector3(17.36263f, 7.776493f, -11.69824f), Quaternion.identity);
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(4.467876f, 7.776493f, -7.392745f), Quaternion.identity);
            rstxishu -= 0.05f;
        }
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(21.41927f, 7.776493f, -7.08785f), Quaternion.identity);
            rstxishu -= 0.05f;
        }
        // This temple is always placed. The second temple is a 40% extra that lowers the
        // multiplier by a larger 0.15.
        Instantiate(Temple, new Vector3(3.416093f, 7.739908f, 27.72226f), Quaternion.identity);
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Temple, new Vector3(1.504478f, 7.739908f, 1.54108f), Quaternion.identity);
            rstxishu -= 0.15f;
        }
        //bx2
        Instantiate(Farm, new Vector3(148.5036f, 7.776493f, 35.88342f), Quaternion.identity);
        // The second cluster mirrors the first: fixed farms and a fixed temple, plus optional
        // extras. Here, though, the extras raise the multiplier instead of lowering it.
        Instantiate(Farm, new Vector3(143.9538f, 7.776493f, 31.54612f), Quaternion.identity);
        Instantiate(Farm, new Vector3(153.1076f, 7.776493f, 31.54782f), Quaternion.identity);
        Instantiate(Farm, new Vector3(148.3857f, 7.776493f, 27.31095f), Quaternion.identity);
        Instantiate(Temple, new Vector3(160.6823f, 7.739908f, 26.61373f), Quaternion.identity);

        Instantiate(Farm, new Vector3(151.5102f, 7.776493f, 5.231288f), Quaternion.identity);
        Instantiate(Farm, new Vector3(147.227f, 7.776493f, 0.8018107f), Quaternion.identity);
        Instantiate(Farm, new Vector3(155.5374f, 7.776493f, 0.8018107f), Quaternion.identity);
        Instantiate(Farm, new Vector3(151.5102f, 7.776493f, -3.773247f), Quaternion.identity);
        Instantiate(Farm, new Vector3(142.9411f, 7.776493f, -3.773247f), Quaternion.identity);
        Instantiate(Farm, new Vector3(147.227f, 7.776493f, -8.420197f), Quaternion.identity);
        Instantiate(Farm, new Vector3(159.8439f, 7.776493f, -3.773247f), Quaternion.identity);
        Instantiate(Farm, new Vector3(155.8622f, 7.776493f, -8.295303f), Quaternion.identity);
        Instantiate(Farm, new Vector3(151.5102f, 7.776493f, -12.87812f), Quaternion.identity);
        // Each of the four optional farms has a 40% chance and adds 0.05, so all four together add
        // 0.2.
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(142.8548f, 7.776493f, 5.231288f), Quaternion.identity);
            rstxishu += 0.05f;
        }
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(164.4242f, 7.776493f, 0.6193995f), Quaternion.identity);
            rstxishu += 0.05f;
        }
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(142.8173f, 7.776493f, -12.87812f), Quaternion.identity);
            rstxishu += 0.05f;
        }
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(160.0564f, 7.776493f, -12.71718f), Quaternion.identity);
            rstxishu += 0.05f;
        }
        // "< 3" is a 30% chance. This optional temple adds 0.15, matching what the first cluster's
        // optional temple subtracts.
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            Instantiate(Temple, new Vector3(160.6823f, 7.739908f, 7.89463f), Quaternion.identity);
            rstxishu += 0.15f;
        }
        // Both coroutines are started by name. step1 does all of its spawning before its only
        // yield, so the whole enemy force is instantiated in this frame, before levelOver's first
        // check 0.1 s later.
        StartCoroutine("step1");
        StartCoroutine("levelOver");
    }

    /// <summary>
    /// Spawns the enemy force grouped by prefab (EN1 through EN5, then two EN1boss2). Each enemy
    /// gets a level from Global.getRandomLv(15) and has its AI added to the matching list. Fixed
    /// spawns leave the multiplier alone, while each optional spawn raises it.
    /// </summary>
    IEnumerator step1()
    {
        //BV1
        CharecterBaseScript enemy1 = ((GameObject)Instantiate(EN1, new Vector3(160.6416f, 11.51411f, 24.15277f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        // Only this first EN1 is always sent to occupy; the others keep their default behaviour
        // unless chosen below.
        enAi.GoOccupy(true);
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(156.7706f, 11.51411f, -2.584114f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(146.5209f, 11.51411f, 9.082008f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(159.7747f, 11.51411f, 12.35478f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        // There is a 40% chance this EN1 also occupies, and that adds 0.1 to the multiplier even
        // though no extra unit is spawned.
        if (UnityEngine.Random.Range(0, 10) < 4)
        {
            enAi.GoOccupy(true);
            rstxishu += 0.1f;
        }
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(144.9759f, 11.51411f, 25.14743f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(147.605f, 11.51411f, 28.70557f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(142.0504f, 11.51411f, 34.13558f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN1s.Add(enAi);

        // There is a 30% chance of one extra EN1, which adds 0.05. EN2, EN3, EN4 and EN5 each have
        // two such 30% extras below, each worth 0.05.
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(145.0504f, 11.51411f, 30.13558f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);
            rstxishu += 0.05f;
        }
        //bJ
        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(144.3552f, 15.65121f, -6.129871f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(138.7452f, 15.65121f, -10.36462f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(136.7284f, 15.65121f, -1.890995f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(147.7472f, 15.65121f, 27.59211f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(140.4662f, 15.65121f, 30.65742f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(140.4662f, 15.65121f, 21.55596f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN2, new Vector3(143.4662f, 15.65121f, 18.55596f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN2s.Add(enAi);

        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN2, new Vector3(146.4662f, 15.65121f, 0.55596f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN2s.Add(enAi);
        }
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN2, new Vector3(146.4662f, 15.65121f, 2.55596f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN2s.Add(enAi);
        }
        //BC
        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(123.7512f, 12.17079f, 9.53495f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(123.7512f, 12.17079f, 12.53495f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(123.7512f, 12.17079f, 16.53495f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN3, new Vector3(123.7512f, 12.17079f, 18.53495f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN3s.Add(enAi);
        }
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN3, new Vector3(123.7512f, 12.17079f, 20.53495f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN3s.Add(enAi);
        }

        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(121.0872f, 15.04004f, 35.9378f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        // These EN3 units are ordered to run a short distance from where they spawn. The
        // boss-prefab units below get the same kind of order.
        enemy1.runto(new Vector3(119.31f, 15.04004f, 36.19278f), 0, false);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(119.2029f, 15.04004f, 38.41893f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enemy1.runto(new Vector3(118.9644f, 15.04004f, 36.19278f), 0, false);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(120.417f, 15.65121f, -13.60291f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enemy1.runto(new Vector3(119.8352f, 15.65121f, -13.60291f), 0, false);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN3, new Vector3(120.1477f, 15.04004f, -15.41909f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enemy1.runto(new Vector3(119.1298f, 15.04004f, -15.41909f), 0, false);
        enAi = enemy1.GetComponent<AI>();
        EN3s.Add(enAi);

        //BD
        enemy1 = ((GameObject)Instantiate(EN4, new Vector3(151.9171f, 11.46421f, 27.89517f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN4s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN4, new Vector3(151.9171f, 11.46421f, 19.57582f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN4s.Add(enAi);

        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN4, new Vector3(151.9171f, 11.46421f, -10.26889f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN4s.Add(enAi);
        }
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN4, new Vector3(136.9171f, 11.46421f, 11.26889f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN4s.Add(enAi);
        }
        enemy1 = ((GameObject)Instantiate(EN4, new Vector3(141.9171f, 11.46421f, -10.26889f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN4s.Add(enAi);

        //bo
        enemy1 = ((GameObject)Instantiate(EN5, new Vector3(134.2185f, 12.61077f, 10.15412f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN5s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN5, new Vector3(134.2185f, 12.61077f, -3.145634f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN5s.Add(enAi);

        enemy1 = ((GameObject)Instantiate(EN5, new Vector3(134.2185f, 12.61077f, 28.44691f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enAi = enemy1.GetComponent<AI>();
        EN5s.Add(enAi);

        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN5, new Vector3(144.2185f, 12.61077f, 36.44691f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN5s.Add(enAi);
        }
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            enemy1 = ((GameObject)Instantiate(EN5, new Vector3(134.2185f, 12.61077f, 0f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            rstxishu += 0.05f;
            EN5s.Add(enAi);
        }
        //boss do
        enemy1 = ((GameObject)Instantiate(EN1boss2, new Vector3(120.8672f, 14.93759f, 39.49874f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enemy1.runto(new Vector3(120.1381f, 15.04004f, 39.49874f), 0, false);
        // The boss prefab is reused for an ordinary unit by clearing isboss on its EN1Boss2Script.
        // The prefab must therefore carry that component, or the next line throws.
        EN1Boss2Script en1bs2 = enemy1.GetComponent<EN1Boss2Script>();
        en1bs2.isboss = false;
        enAi = enemy1.GetComponent<AI>();
        EN1boss2s.Add(enAi);

        //boss df
        enemy1 = ((GameObject)Instantiate(EN1boss2, new Vector3(124.0046f, 14.93759f, -13.51013f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
        enemy1.runto(new Vector3(122.4538f, 15.04004f, -13.51013f), 0, false);
        en1bs2 = enemy1.GetComponent<EN1Boss2Script>();
        en1bs2.isboss = false;
        enAi = enemy1.GetComponent<AI>();
        EN1boss2s.Add(enAi);
        // Nothing follows this wait, so the coroutine simply ends one second after spawning.
        yield return new WaitForSeconds(1f);
    }
    IEnumerator levelOver()
    {
        // Polling interval: each run of levelOver waits 0.1 s, checks once, then either ends the
        // level or restarts itself.
        yield return new WaitForSeconds(0.1f);
        // most only records whether at least one enemy is of a type other than Swordsman,
        // HammerThrower or Cavalry. The loop breaks on the first such enemy, so most is 0 or 1. An
        // empty enemy list also leaves it at 0 and counts as victory.
        int most = 0;
        foreach (CharecterBaseScript ttt in Global.enemy)
        {
            if (ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry)
            {
                most++;
                break;
            }
        }
        if (most == 0)
        {
            Global.iszhanting = true;
            Global.cancaozuo = false;
            // Any remaining enemies are all of the three listed types, and they are finished off
            // with an oversized hit.
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                ttt.behit(99999f, null);
            }
            // Slow motion at 0.2 speed. WaitForSeconds runs on scaled time, so the following 0.6 s
            // wait lasts about 3 real seconds while the camera zooms in to a field of view of 10.
            Time.timeScale = 0.2f;
            iTween.ValueTo(base.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", .3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(.6f);
            Time.timeScale = 1f;
            // After normal speed is restored, the field of view is tweened back out from 10 to
            // Global.maxdistance before the result screen appears.
            iTween.ValueTo(base.gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(.6f);
            // islevelOver makes sure the result screen and the rewards are produced only once,
            // even if another path reaches this point.
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
				Victor v=((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
				// The base amount is scaled by rstxishu and then truncated by the int cast. For
				// example, a base of 300 with a multiplier of 1.15 gives 345.
				int getMoney=(int)(Global.LevelOverGetMoney(250,98)*rstxishu);
				int getExp=(int)(Global.LevelOverGetMoney(150,108)*rstxishu);
				int averyexp=getExp;
				int jessiexp=getExp;
				int aaronexp=getExp;
				// A hero with any recorded death gets 80% of the experience, truncated, so 200
				// becomes 160. Heroes without deaths keep the full amount.
				if(Global.AveryDeath>0)
				{
					averyexp=(int)(averyexp*0.8);
				}
				if(Global.JessieDeath>0)
				{
					jessiexp=(int)(jessiexp*0.8);
				}
				if(Global.AaronDeath>0)
				{
					aaronexp=(int)(aaronexp*0.8);
				}
				List<int> items=new List<int>();
			// Five rolls in 0–9999. Below 50 (0.5%) calls getoverItems(1, 2), 50–249 (2%) calls
			// getoverItems(1, 1), 250–499 (2.5%) calls getoverItems(1, 0), and anything else gives
			// nothing. Each hit assigns a new list to items, so init receives the list from the
			// last roll that hit, or the empty list if no roll hit.
			for(int hh=0;hh<5;hh++)
			{
				int ra=UnityEngine.Random.Range(0,10000);
				if(ra<50)
                {
                    items = Global.getoverItems(1, 2);
                }
                else if (ra < 250)
                {
                    items = Global.getoverItems(1, 1);
                }
                else if (ra < 500)
                {
                    items = Global.getoverItems(1, 0);
                }
			}
				
				// The Victor object comes from Resources at UI/Victor and must have a Victor
				// component, which receives the per-hero experience, the money and the items.
				v.init(averyexp, jessiexp, aaronexp, getMoney, items);
            }
        }
         else if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0)
        {
            // Defeat is checked only when the victory test failed, and requires all three spawned
            // heroes to have HPValue at or below 0.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript ttt in Global.myteam)
            {
                // Entries in myteam can be null here, so each one is checked before being hit. The
                // victory branch does not make this check for enemies.
                if (ttt != null)
                {
                    ttt.behit(99999f, null);
                }
            }
            Time.timeScale = 0.2f;
            // This mirrors the victory sequence, except the zoom-in tween lasts 0.5 s instead of
            // 0.3 s.
            iTween.ValueTo(base.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", .5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(.6f);
            Time.timeScale = 1f;
            iTween.ValueTo(base.gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(.6f);
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                // Only the Lose UI prefab is spawned; no money or experience is given on defeat.
                Instantiate(Resources.Load("UI/Lose"));
            }
        }
        else
        {
            // Neither end condition holds yet, so a fresh run of levelOver is started by name.
            // Polling stops for good once either branch has run, because those branches do not
            // restart it.
            StartCoroutine("levelOver");
        }
    }
    
    /// <summary>
    /// iTween calls this "onUpdate" target by name with each interpolated value and writes it
    /// straight into the camera's field of view. Its name must match the strings passed in
    /// levelOver.
    /// </summary>
    private void HPBar1Tweenb(float val)
    {
        cm.cam.fieldOfView = val;
    }
}
