/*
 * Sets up and runs one battle level on a Unity scene. Awake places the camera. Start clones the
 * three hero prefabs, resets the shared Global lists, and scatters Farm and Temple copies, some of
 * them by chance. It then starts two coroutines. step1 spawns the enemy waves and later sends one
 * EN5 unit to occupy a Temple. levelOver polls for a win or a loss. rstxishu ties these together:
 * each random extra Farm or enemy nudges it, and the victory branch multiplies the money and
 * experience rewards by it. HPBar1Tweenb is the iTween callback that drives the camera zoom used
 * by both end sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using Xft;
using Random = UnityEngine.Random;


using System.IO.Compression;




public class storyLine2_2 : MonoBehaviour {
    
    /// <summary>
    /// Copied into Global.NowLevel in Start, so it must be set in the Inspector before the scene
    /// runs.
    /// </summary>
    public String NowLevel;
    public CameraScript cm;
    /// <summary>
    /// These three hero fields hold prefabs until Start runs. Start then replaces each with the
    /// component on its spawned clone, so levelOver later reads the HP of the live heroes, not the
    /// prefabs.
    /// </summary>
    public CharecterBaseScript Avery;
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;
    public GameObject Temple;
    public GameObject Farm;

    /// <summary>
    /// Multiplier applied to both the money and the experience rewards on victory. It starts at 1.
    /// The two optional Farms near the start each take off 0.1. Every other optional Farm and
    /// optional enemy adds 0.05 or 0.1. If every roll is hit or missed in the most favourable way,
    /// it ranges from 0.8 up to 1.8.
    /// </summary>
    float rstxishu = 1;

    TBPan tbpan;

    /// <summary>
    /// Passed by reference into Global.RallyPoint, so other code reading Global.RallyPoint works on
    /// this same list object.
    /// </summary>
    public List<BoxCollider> RallyPoint;

    /// <summary>
    /// Scratch holder for the AI of the most recently spawned enemy in step1. It is only used to
    /// fill the EN lists.
    /// </summary>
    AI enAi;
    public GameObject EN1;
    public GameObject EN2;
    public GameObject EN3;
    public GameObject EN1boss2;
    public GameObject EN4;
    public GameObject EN5;

    /// <summary>
    /// Awake runs before any Start, so the camera is in place before the heroes and buildings
    /// appear.
    /// </summary>
    void Awake() {
        // Looks the camera up by name. The scene needs an object called "MainCamera" with a
        // CameraScript, otherwise GetComponent is called on null and throws.
        cm = GameObject.Find("MainCamera").GetComponent<CameraScript>();
        cm.transform.position=new Vector3(25.04166F, 65, -65.93958F);
        
    }
  
    /// <summary>
    /// Start relies on the hero fields still holding prefabs. Running it a second time would clone
    /// the clones.
    /// </summary>
    void Start () {

        // gmo is reused for each hero. Each clone's CharecterBaseScript replaces the prefab
        // reference straight after instantiation.
        GameObject gmo = (GameObject)Instantiate(Avery.gameObject, new Vector3(26.53346F, 3.66724F, 10.36389F),Quaternion.identity);
        Avery = gmo.GetComponent<CharecterBaseScript>();
         gmo = (GameObject)Instantiate(Jessie.gameObject, new Vector3(21.56774F, 4.069962F, 5.890612F), Quaternion.identity);
        Jessie = gmo.GetComponent<CharecterBaseScript>();
         gmo = (GameObject)Instantiate(Aaron.gameObject, new Vector3(21.18479F, 4.434463F, 14.41465F), Quaternion.identity);
        Aaron = gmo.GetComponent<CharecterBaseScript>();

        // Resets the shared Global state left by any earlier level before this level adds anything
        // to it. Global.RallyPoint is cleared before its reference is swapped to this level's
        // list.
        Global.Team=TeamEnum.A;
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        Global.RallyPoint.Clear();
        Global.RallyPoint = RallyPoint;

        Global.NowLevel = NowLevel;

        // Six Farms near the start area are always placed. The two conditional ones below follow
        // them.
        Instantiate(Farm, new Vector3(25.62107F, 0.4889697F, -3.198787F), Quaternion.identity);
        Instantiate(Farm, new Vector3(30.17001F, 0.4920243F, 1.037048F), Quaternion.identity);
        Instantiate(Farm, new Vector3(35.71144F, 0.4756287F, -2.227798F), Quaternion.identity);
        Instantiate(Farm, new Vector3(31.39744F, 0.3785485F, -6.4116F), Quaternion.identity);
        Instantiate(Farm, new Vector3(42.07671F, 0.4998702F, -4.742609F), Quaternion.identity);
        Instantiate(Farm, new Vector3(37.75954F, 0.4102172F, -9.032747F), Quaternion.identity);

        // Random.Range with int arguments excludes the upper bound, giving 0 to 9. "< 4" is
        // therefore a 40% chance, and each hit lowers the reward multiplier by 0.1.
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(26.97614F, 0.4889697F, -10.71553F), Quaternion.identity);
            rstxishu -= 0.1f;
        }
        if (Random.Range(0, 10) < 4)
        {
            Instantiate(Farm, new Vector3(43.99493F, 0.6848201F, -11.80197F), Quaternion.identity);
            rstxishu -= 0.1f;
        }

        // Second Farm cluster. Three fixed Farms here plus three more further on, followed by two
        // 30% extras that each raise the multiplier by 0.05.
        Instantiate(Farm, new Vector3(56.75552F, 0.2727631F, 89.02288F), Quaternion.identity);
        Instantiate(Farm, new Vector3(63.14835F, 0.3984946F, 86.36047F), Quaternion.identity);
        Instantiate(Farm, new Vector3(58.51474F, 0.3957165F, 82.02788F), Quaternion.identity);





        Instantiate(Farm, new Vector3(85.87771F, 0.7040757F, 96.95699F), Quaternion.identity);
        Instantiate(Farm, new Vector3(92.09479F, 0.7180289F, 94.45532F), Quaternion.identity);
        Instantiate(Farm, new Vector3(87.46118F, 0.7105087F, 90.12273F), Quaternion.identity);
        if (Random.Range(0, 10) < 3)
        {
            Instantiate(Farm, new Vector3(65.34572F, 0.5258559F, 79.81684F), Quaternion.identity);
            rstxishu += 0.05f;
        }
        if (Random.Range(0, 10) < 3)
        {
            Instantiate(Farm, new Vector3(94.15197F, 0.6976546F, 87.89553F), Quaternion.identity);
            rstxishu += 0.05f;
        }
        // Third cluster: four fixed Farms plus one 30% extra worth +0.05.
        Instantiate(Farm, new Vector3(161.441F, 0.823161F, 0.3984586F), Quaternion.identity);
        Instantiate(Farm, new Vector3(157.127F, 0.7256411F, 4.573857F), Quaternion.identity);
        Instantiate(Farm, new Vector3(161.3664F, 0.7397965F, 8.909584F), Quaternion.identity);
        Instantiate(Farm, new Vector3(152.8459F, 0.6813844F, 8.754377F), Quaternion.identity);
        if (Random.Range(0, 10) < 3)
        {
            Instantiate(Farm, new Vector3(152.7546F, 0.7525243F, 0.3955148F), Quaternion.identity);
            rstxishu += 0.05f;
        }


        // Fourth cluster of four Farms with no random extras, so it leaves rstxishu unchanged.
        Instantiate(Farm, new Vector3(98.30183F, 0.7132128F, -50.45509F), Quaternion.identity);
        Instantiate(Farm, new Vector3(102.6158F, 0.7406529F, -54.36916F), Quaternion.identity);
        Instantiate(Farm, new Vector3(93.9295F, 0.7468919F, -54.36916F), Quaternion.identity);
        Instantiate(Farm, new Vector3(98.30183F, 0.7523707F, -58.55296F), Quaternion.identity);

       


        // Three Temples are placed. One of these is the kind of target step1 later sends an EN5
        // unit to occupy.
        Instantiate(Temple, new Vector3(16.84937F, 0.5396767F, 10.895F), Quaternion.identity);



        Instantiate(Temple, new Vector3(160.886F, 0.5238533F, 35.44016F), Quaternion.identity);


      
        Instantiate(Temple, new Vector3(88.99164F, 0.002908707F, 23.84754F), Quaternion.identity);
        
        // Both coroutines are started by name, so renaming step1 or levelOver breaks these calls
        // without a compile error. step1 runs synchronously up to its first yield. All enemies and
        // their rstxishu changes are therefore in place before levelOver begins.
        StartCoroutine("step1");
        StartCoroutine("levelOver");

    }

    /// <summary>
    /// One list per enemy prefab, filled by step1. Only EN5s is read again afterwards, for the
    /// occupy order.
    /// </summary>
    List<AI> EN3s=new List<AI>();
    List<AI> EN2s = new List<AI>();
    List<AI> EN1s = new List<AI>();
    List<AI> EN4s = new List<AI>();
    List<AI> EN5s = new List<AI>();
    /// <summary>
    /// Every spawn repeats the same pattern: instantiate the prefab, take its CharecterBaseScript,
    /// set Lv from Global.getRandomLv(15), and add its AI component to the matching list.
    /// </summary>
    IEnumerator step1() {

       
        

        CharecterBaseScript enemy1;
        // EN1 group around the second Farm cluster: four fixed units and a 20% extra.
        enemy1 = ((GameObject)Instantiate(EN1, new Vector3(84.19897F, 5.222588F, 97.05511F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);


            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(82.05466F, 5.222588F, 92.35382F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(84.7015F, 5.222588F, 88.08895F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);


            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(77.34765F, 5.222588F, 88.202F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            // 20% chance, since Range(0, 10) gives 0 to 9. Each optional enemy also raises the
            // reward multiplier, here by 0.05.
            if (Random.Range(0, 10) < 2)
            {
                enemy1 = ((GameObject)Instantiate(EN1, new Vector3(77.34765F, 5.222588F, 84.85637F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN1s.Add(enAi);
                rstxishu += 0.05f;
            }


            // EN1 group near the third Farm cluster: four fixed units and two 20% extras, each
            // worth +0.05.
            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(160.5873F, 5.222588F, 22.11152F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(158.443F, 5.222588F, 17.41023F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(161.0898F, 5.222588F, 13.14535F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(153.7359F, 5.222588F, 13.25841F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            if (Random.Range(0, 10) < 2) {
                enemy1 = ((GameObject)Instantiate(EN1, new Vector3(153.7359F, 5.222588F, 9.912777F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN1s.Add(enAi);
                rstxishu += 0.05f;
            }

            if (Random.Range(0, 10) < 2) {
                enemy1 = ((GameObject)Instantiate(EN1, new Vector3(149.0454F, 5.222588F, 8.104553F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN1s.Add(enAi);
                rstxishu += 0.05f;
            }




            // EN1 group near the fourth Farm cluster: two fixed units and two 30% extras, each
            // worth +0.05.
            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(109.3068F, 5.222588F, -55.12527F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            enemy1 = ((GameObject)Instantiate(EN1, new Vector3(109.9954F, 5.222588F, -37.61955F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN1s.Add(enAi);

            if (Random.Range(0, 10) < 3)
            {
                enemy1 = ((GameObject)Instantiate(EN1, new Vector3(104.9199F, 5.222588F, -41.77137F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN1s.Add(enAi);
                rstxishu += 0.05f;
            }

            if (Random.Range(0, 10) < 3)
            {
                
                enemy1 = ((GameObject)Instantiate(EN1, new Vector3(115.7621F, 5.222588F, -45.11701F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN1s.Add(enAi);
                rstxishu += 0.05f;
            }



            // EN2 units. Optional ones add 0.1 each instead of 0.05.
            enemy1 = ((GameObject)Instantiate(EN2, new Vector3(88.83229F, 5.222588F, 86.57754F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN2s.Add(enAi);

            enemy1 = ((GameObject)Instantiate(EN2, new Vector3(78.70362F, 5.222588F, 93.76066F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN2s.Add(enAi);

            if (Random.Range(0, 10) < 3) {
                enemy1 = ((GameObject)Instantiate(EN2, new Vector3(75.05514F, 5.222588F, 91.2224F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN2s.Add(enAi);
                rstxishu += 0.1f;
            }

            enemy1 = ((GameObject)Instantiate(EN2, new Vector3(160.6387F, 5.222588F, 27.43698F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN2s.Add(enAi);


            enemy1 = ((GameObject)Instantiate(EN2, new Vector3(164.2872F, 5.222588F, 20.68185F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN2s.Add(enAi);

            enemy1 = ((GameObject)Instantiate(EN2, new Vector3(160.6387F, 5.222588F, 18.14359F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN2s.Add(enAi);
            
            if (Random.Range(0, 10) < 3) {
                enemy1 = ((GameObject)Instantiate(EN2, new Vector3(157.1363F, 5.222588F, 13.6174F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN2s.Add(enAi);
                rstxishu += 0.1f;
            }

            // This 20% roll uses the same position as the 30% roll above, so when both hit, two
            // EN2 units spawn at one point.
            if (Random.Range(0, 10) < 2) {
                enemy1 = ((GameObject)Instantiate(EN2, new Vector3(157.1363F, 5.222588F, 13.6174F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN2s.Add(enAi);
                rstxishu += 0.1f;
            }


            // Four fixed EN3 units across the map, then one 20% extra worth +0.1.
            enemy1 = ((GameObject)Instantiate(EN3, new Vector3(93.32595F, 5.222588F, 77.65598F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN3s.Add(enAi);
            enemy1 = ((GameObject)Instantiate(EN3, new Vector3(152.7882F, 5.222588F, 32.19805F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN3s.Add(enAi);
            enemy1 = ((GameObject)Instantiate(EN3, new Vector3(143.4833F, 5.222588F, 8.946865F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN3s.Add(enAi);
            enemy1 = ((GameObject)Instantiate(EN3, new Vector3(89.39507F, 5.222588F, -36.91295F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN3s.Add(enAi);

            if (Random.Range(0, 10) < 2) {
                enemy1 = ((GameObject)Instantiate(EN3, new Vector3(92.04079F, 5.222588F, -41.6951F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
                enemy1.Lv = Global.getRandomLv(15);
                enAi = enemy1.GetComponent<AI>();
                EN3s.Add(enAi);
                rstxishu += 0.1f;
            }



            // Three EN4 units with no random extras.
            enemy1 = ((GameObject)Instantiate(EN4, new Vector3(63.9803F, 5.222588F, 91.45988F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN4s.Add(enAi);
            enemy1 = ((GameObject)Instantiate(EN4, new Vector3(94.90339F, 5.222588F, 99.56343F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN4s.Add(enAi);
            enemy1 = ((GameObject)Instantiate(EN4, new Vector3(145.2727F, 5.222588F, 10.68584F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN4s.Add(enAi);



            // The three EN5 units. The first of them still alive receives the occupy order below.
            enemy1 = ((GameObject)Instantiate(EN5, new Vector3(75.94562F, 5.222588F, 82.74675F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN5s.Add(enAi);
            enemy1 = ((GameObject)Instantiate(EN5, new Vector3(151.802F, 5.222588F, 29.45075F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN5s.Add(enAi);
            enemy1 = ((GameObject)Instantiate(EN5, new Vector3(146.4817F, 5.222588F, 24.80315F), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv = Global.getRandomLv(15);
            enAi = enemy1.GetComponent<AI>();
            EN5s.Add(enAi);
            
        
      
        // The int overload of Random.Range gives a delay of 40 to 74 whole seconds of scaled time.
        yield return new WaitForSeconds(Random.Range(40, 75));
        // Walks the EN5 list in spawn order and stops after the first unit still present. A
        // destroyed component compares equal to null under Unity's overloaded ==, so dead units
        // are skipped. If all three are gone, nobody is ordered.
        foreach (AI ttt  in EN5s)
        {
            if (ttt != null)
            {
                ttt.GoOccupy(true, BulidingEnum.Temple, true);
                break;
            }
        }
        yield return new WaitForSeconds(1.0f);

    }
    /// <summary>
    /// Polls for the end of the level. If neither end condition holds, it starts a fresh copy of
    /// itself, so exactly one check runs about every 0.1 seconds of scaled time until the level
    /// ends.
    /// </summary>
    IEnumerator levelOver()
    {
        yield return new WaitForSeconds(0.1f);
        // Acts as a flag, not a count: the loop breaks on the first match, so "most" is only ever
        // 0 or 1.
        int most = 0;
        foreach(CharecterBaseScript ttt in Global.enemy) {
            // Victory therefore needs no enemy left in Global.enemy other than Swordsman,
            // HammerThrower or Cavalry. An empty Global.enemy also counts as victory, including at
            // the very first check.
            if (ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry)
            {
                ++most;
                break;
            }
        }


        if (most==0)
        {
           
            // Sets Global.iszhanting and clears Global.cancaozuo before the slow-motion finish.
            // The defeat branch sets them the same way.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            // Calls behit with 99999 on every entry still in Global.enemy. At this point only
            // entries of the three listed types remain, so all of those are hit.
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                ttt.behit(99999, null, null, Resist.Physical);
            }
            // While timeScale is 0.2, each WaitForSeconds(0.6f) lasts about 3 real seconds,
            // because it counts scaled time.
            Time.timeScale = 0.2f;

            // Tweens the camera's field of view from its current value to 10 through HPBar1Tweenb,
            // giving a zoom-in. The "onUpdate" name must match that method.
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1f;
            // After normal speed is restored, zooms back out from 10 to Global.maxdistance.
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);
            // Guards against showing a second end screen if Global.islevelOver was already set.
            if (!Global.islevelOver)
            {

                Global.islevelOver = true;
                // Loads the victory UI prefab from Resources and uses its Victor component to
                // receive the results.
                Victor v =((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();

                // Truncates after scaling. For example, if LevelOverGetMoney returned 1000 and
                // rstxishu were 1.15, getMoney would be 1150.
                int getMoney = (int)(Global.LevelOverGetMoney(250,96)*rstxishu);
                int getExp = (int)(Global.LevelOverGetMoney(150,98)*rstxishu);
                int averyexp = getExp;
                int jessiexp = getExp;
                int aaronexp = getExp;

                // Each hero with a nonzero death count in Global gets 80% of the shared
                // experience, truncated. For example, 1000 becomes 800.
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

                // Five independent draws from 0 to 9999. Below 100 (1%) calls getoverItems(1, 2),
                // 100 to 249 (1.5%) calls getoverItems(1, 1), and 250 to 999 (7.5%) calls
                // getoverItems(1, 0). The remaining 90% draw nothing. Each hit assigns a new list
                // to nn, so only the last successful draw's list reaches init. With no hits, nn
                // stays empty.
                List<int> nn = new List<int>();
                for (int i = 0; i < 5; i++)
                {
                    int r = Random.Range(0, 10000);
                    if (r < 100)
                    {
                        nn = Global.getoverItems(1, 2);
                    }
                    else if (r < 250)
                    {
                        nn = Global.getoverItems(1, 1);
                    }
                    else if (r < 1000)
                    {
                        nn = Global.getoverItems(1, 0);
                    }
                }
                // Hands the per-hero experience, the money and the item list to the victory
                // screen.
                v.init(averyexp, jessiexp, aaronexp, getMoney, nn);
            }
        }
        else {
            // Defeat needs all three spawned heroes at HP zero or below, checked through the clone
            // references set in Start.
            if ((Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0))
            {
                Global.iszhanting = true;
                Global.cancaozuo = false;
                // Entries in Global.myteam are null-checked here, unlike the enemy loop in the
                // victory branch.
                foreach(CharecterBaseScript ttt in Global.myteam)
                {
                    
                    if (ttt != null)
                    {
                        ttt.behit(99999, null, null, Resist.Physical);
                    }
                }
                // Same slow-motion and zoom sequence as the victory branch, except the zoom-in
                // lasts 0.5 instead of 0.3.
                Time.timeScale = 0.2f;

                iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
                yield return new WaitForSeconds(0.6f);
                Time.timeScale = 1f;
                iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

                yield return new WaitForSeconds(0.6f);
                // Shows the defeat UI only if no end screen has been raised yet.
                if (!Global.islevelOver)
                {
                    Global.islevelOver = true;
                    Instantiate(Resources.Load("UI/Lose"));
                }
            }
            else {
                
                // Neither condition holds, so the check restarts by name. The next pass begins
                // with the 0.1-second wait at the top.
                StartCoroutine("levelOver");
            }

        }
    }

    /// <summary>
    /// Receives each tweened value from iTween by name and applies it directly as the camera's
    /// field of view.
    /// </summary>
    void HPBar1Tweenb(float val)
    {
        cm.cam.fieldOfView = val;
    }


	
}
