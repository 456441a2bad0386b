/*
 * Runs one scripted level as a chain of steps. Start resets the shared Global lists, spawns the
 * three heroes, farms, temples and camera clouds, and launches step1. Each dialogue is built from
 * the "UI/DHK" prefab and given this GameObject plus the name of the method that continues the
 * sequence. Camera tweens pass the next step the same way through iTween's onComplete, and some
 * steps chain coroutines on timers. Self-restarting coroutines (CheckDeath, CheckEmemy1,
 * levelOver, shackcam) poll for defeat, a cleared field, the boss's death and thunder.
 * Global.cancaozuo and Global.iszhanting are switched around the cutscenes, and a boss win ends in
 * doaddmoney's rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyLine2_8 : MonoBehaviour
{
    /// <summary>
    /// Copied into Global.NowLevel twice, once in Awake and again in Start after Start's resets.
    /// </summary>
    public string NowLevel;

    /// <summary>
    /// Awake overwrites this with the CameraScript on the scene object named "MainCamera", so any
    /// inspector value is replaced before Start reads it.
    /// </summary>
    public CameraScript cm;
    /// <summary>
    /// These three hold prefabs until Start, which swaps each for the component on its spawned
    /// instance; every later HP check and NavAge call reads the live characters.
    /// </summary>
    public CharecterBaseScript Avery;
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;

    public GameObject Temple;
    public GameObject Farm;
    public GameObject Crystal;
    /// <summary>
    /// Found on the camera in Start; each scripted camera move sets its idealPos to the tween's x
    /// and z with y fixed at 65.
    /// </summary>
    private TBPan tbpan;

    /// <summary>
    /// Handed to Global.RallyPoint in Start; setp5 sends every living enemy to index 0, so the list
    /// needs at least one entry.
    /// </summary>
    public List<BoxCollider> RallyPoint;
    /// <summary>
    /// Scratch reference reused for every enemy spawned in step3done; only the list entries keep
    /// the AIs.
    /// </summary>
    private AI enAi;
    public GameObject EN1;
    public GameObject EN2;
    public GameObject EN3;
    public GameObject EN4;
    public GameObject EN5;
    /// <summary>
    /// Starts as the boss prefab; step10 replaces it with the spawned instance, whose HP levelOver
    /// then polls.
    /// </summary>
    public CharecterBaseScript en2boss;

    public GameObject CloudLeft;
    public GameObject CloudRight;

    private GlobaAI globAI;

    /// <summary>
    /// Loaded in Start; every dialogue step instantiates it, which works because step1 first waits
    /// two seconds after Start.
    /// </summary>
    private GameObject dhk;

    /// <summary>
    /// shackcam indexes this with Random.Range(0, Length), whose integer max is exclusive, so it
    /// needs at least one clip.
    /// </summary>
    public AudioClip[] thunder;
    /// <summary>
    /// Moved to each new focus area, with its FogOfWar component reset right after every move.
    /// </summary>
    public Transform fow;

    /// <summary>
    /// Gets a Rigidbody when the bridge breaks in breakBriage and is destroyed in step10.
    /// </summary>
    public GameObject breakBrg;
    public GameObject brgzhangai;
    public AudioClip breakSd;
    public AudioClip breakSd1;

    public GameObject icesmok;
    public AudioClip bossshowSound;

    /// <summary>
    /// Holds only the most recently spawned crystal's bulidScript; each spawn overwrites it.
    /// </summary>
    private bulidScript bud;

    /// <summary>
    /// Filled in step3done; step4 reads them by index, so the spawn order and counts there (five
    /// EN1, five EN2, two EN5) must stay in step.
    /// </summary>
    private List<AI> EN5s = new List<AI>();
    private List<AI> EN3s = new List<AI>();
    private List<AI> EN2s = new List<AI>();
    private List<AI> EN1s = new List<AI>();
    private List<AI> EN4s = new List<AI>();
    private List<AI> EN1boss2s = new List<AI>();

    /// <summary>
    /// The camera field of view saved before a zoom out to Global.maxdistance; step7 and step10
    /// store it, and breakBriage and step11 tween back to it.
    /// </summary>
    private float tepview;

    /// <summary>
    /// Multiplies both reward amounts in doaddmoney before they are truncated to int; at 1.0 they
    /// pass through unchanged.
    /// </summary>
    private float rstxishu = 1.0f;//奖励系数


    /// <summary>
    /// Runs before Start, so the camera reference and its opening position are set before Start
    /// reads cm for the TBPan.
    /// </summary>
    void Awake()
    {
        Global.NowLevel = NowLevel;
        cm = GameObject.Find("MainCamera").GetComponent("CameraScript") as CameraScript;
		cm.transform.position = new Vector3(18.55046f,65f,-85.62794f);
    }
	// Use this for initialization
	void Start ()
    {
        Global.Team = TeamEnum.A;
        // The Global lists are cleared first so nothing from a previous level is counted by the
        // polling coroutines.
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        Global.RallyPoint.Clear();
        Global.NowLevel = NowLevel;
        Global.RallyPoint = RallyPoint;

        globAI = this.GetComponent<GlobaAI>();
        CloudLeft.SetActive(true);
        CloudRight.SetActive(true);
        // The clouds have an 8-second move but are destroyed after 4, so they vanish halfway along
        // their paths.
        iTween.MoveTo(CloudLeft, new Vector3(-116.2516f, 22f, -13.802f), 8.0f);

        iTween.MoveTo(CloudRight, new Vector3(155.5811f, 22.50807f, -13.802f), 8.0f);

        Destroy(CloudLeft, 4.0f);
        Destroy(CloudRight, 4.0f);



        // Held false until step1 sets it true after its two-second wait.
        Global.cancaozuo = false;
        StartCoroutine("step1");



        tbpan = this.cm.GetComponent<TBPan>();

        dhk = (GameObject)Resources.Load("UI/DHK");


        // Instantiate copies the prefab; the field is then pointed at the copy so the scene
        // object, not the asset, is tracked.
        GameObject tep = (GameObject)Instantiate(this.Avery.gameObject, new Vector3(120.8121f, 20.2282f, 25.51752f), Quaternion.identity);
        Avery = tep.GetComponent<CharecterBaseScript>();

        tep = (GameObject)Instantiate(this.Jessie.gameObject, new Vector3(14.04349f, 4.262753f, -8.459041f), Quaternion.identity);
        Jessie = tep.GetComponent<CharecterBaseScript>();

        tep = (GameObject)Instantiate(this.Aaron.gameObject, new Vector3(17.4208f, 4.076003f, -7.801945f), Quaternion.identity);
        Aaron = tep.GetComponent<CharecterBaseScript>();

        // Started only after all three heroes are replaced by live instances, since CheckDeath
        // reads their HP from its first poll.
        StartCoroutine("CheckDeath");


        // Nine farms and two temples are placed at fixed positions at level start.
        Instantiate(Farm, new Vector3(197.0269f, 18.778f, 18.0776f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(201.3808f, 18.778f, 13.64493f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(192.3529f, 18.778f, 13.84005f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(196.6629f, 18.778f, 9.429499f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(147.5618f, 16.70748f, 96.67348f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(156.719f, 16.70748f, 96.51964f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(147.4587f, 16.70748f, 87.71836f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(152.0025f, 16.70748f, 92.14916f), UnityEngine.Quaternion.identity);

        Instantiate(Farm, new Vector3(156.4024f, 16.70748f, 87.62921f), UnityEngine.Quaternion.identity);

        Instantiate(Temple, new Vector3(191.1015f, 18.8055f, 26.69451f), UnityEngine.Quaternion.identity);

        Instantiate(Temple, new Vector3(169.7774f, 16.71226f, 92.04277f), UnityEngine.Quaternion.identity);
    }

    /// <summary>
    /// After two seconds it restores control, opens the first dialogue toward step2, and spawns two
    /// crystals at Global.pinjunLevel in the same frame, without waiting for the dialogue to end.
    /// </summary>
    IEnumerator step1()
    {
        yield return new WaitForSeconds(2.0f);

        Global.cancaozuo = true;

        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_1");
        tepdhk.init(CharecterEnum.Jessie, com, "", gameObject, "step2",3);

        bud = ((GameObject)Instantiate(Crystal, new Vector3(118.735f, 20.96657f, 34.44749f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        bud = ((GameObject)Instantiate(Crystal, new Vector3(181.2225f, 22.37963f, 28.39582f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
    }

    private void step2()
    {
        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_2");
        tepdhk.init(CharecterEnum.Aaron, com, "", gameObject, "step3",1);
    }

    /// <summary>
    /// Moves only the camera's x and z over two seconds, leaving its height alone; step3done runs
    /// from the tween's onComplete, and the new bounds limit where the camera may go afterward.
    /// </summary>
    private void step3()
    {
        Global.cancaozuo = false;

        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 125.7504f, "z", -33.86796f, "time", 2.0f, "EaseType", "easeInOutQuad",
            "onComplete", "step3done", "onCompleteTarget", this.gameObject));

        this.tbpan.idealPos = new Vector3(125.7504f,65f,-33.86796f);

        cm.setMaxPostion(new Vector3(17.41121f, 65f, -90.54541f), new Vector3(194.0262f, 65f, 42.47583f));

    }


    /// <summary>
    /// Opens a two-line dialogue toward step4 and, in the same frame, spawns the first enemy wave
    /// at Global.getRandomLv(15).
    /// </summary>
    private void step3done()
    {

        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_3");
        com.Add("Level2_8_4");

        tepdhk.init(CharecterEnum.Avery, com, "", gameObject, "step4",1);



        // This first EN1 is sent to occupy at once and is not added to EN1s, so it is outside
        // step4's index scheme.
        CharecterBaseScript tep = ((GameObject)Instantiate(EN1, new Vector3(171.0238f, 19.60682f, 75.53318f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        enAi.GoOccupy(true,BulidingEnum.None,false);


        // EN1s receives these five in order; step4 uses entries 0 to 2.
        tep = ((GameObject)Instantiate(EN1, new Vector3(157.2951f, 19.60682f, 89.53318f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN1s.Add(enAi);

        tep = ((GameObject)Instantiate(EN1, new Vector3(164.53f, 19.60682f, 89.53318f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN1s.Add(enAi);

        tep = ((GameObject)Instantiate(EN1, new Vector3(161.1919f, 19.60682f, 92.38586f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN1s.Add(enAi);

        tep = ((GameObject)Instantiate(EN1, new Vector3(166.1919f, 19.60682f, 92.38586f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN1s.Add(enAi);

        tep = ((GameObject)Instantiate(EN1, new Vector3(167.1919f, 19.60682f, 90.38586f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN1s.Add(enAi);



        // Five EN2s; only index 0 attacks in step4.
        tep = ((GameObject)Instantiate(EN2, new Vector3(160.0446f, 18.49001f, 83.10972f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN2s.Add(enAi);

        tep = ((GameObject)Instantiate(EN2, new Vector3(166.2164f, 18.49001f, 83.79671f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN2s.Add(enAi);

        tep = ((GameObject)Instantiate(EN2, new Vector3(162.2164f, 18.49001f, 80.79671f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN2s.Add(enAi);

        tep = ((GameObject)Instantiate(EN2, new Vector3(160.2164f, 18.49001f, 85.79671f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN2s.Add(enAi);

        tep = ((GameObject)Instantiate(EN2, new Vector3(162.2164f, 18.49001f, 79.79671f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN2s.Add(enAi);

        // The only EN3; it is tracked but receives no order from this script.
        tep = ((GameObject)Instantiate(EN3, new Vector3(165.2164f, 18.49001f, 79.79671f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN3s.Add(enAi);

        // Two EN5s; only index 0 attacks in step4.
        tep = ((GameObject)Instantiate(EN5, new Vector3(162.7487f, 20.1997f, 78.57597f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN5s.Add(enAi);

        tep = ((GameObject)Instantiate(EN5, new Vector3(168.7487f, 20.1997f, 78.57597f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tep.Lv = Global.getRandomLv(15);
        enAi = tep.GetComponent<AI>();
        EN5s.Add(enAi);
    }


    /// <summary>
    /// Only part of the wave attacks now (three EN1, one EN2, one EN5); the rest stay until setp5
    /// rallies them.
    /// </summary>
    private void step4()
    {
        EN1s[0].GoAttack(false);
        EN1s[1].GoAttack(false);
        EN1s[2].GoAttack(false);

        EN2s[0].GoAttack(false);

        EN5s[0].GoAttack(false);


        // Coroutines here are started by name, so this string must match the method name exactly.
        StartCoroutine("setp5");
    }


    /// <summary>
    /// Eighty seconds after step4 every living enemy with an AI heads for rally point 0; a further
    /// 100 seconds later (180 in all) CheckEmemy1 begins polling.
    /// </summary>
    private IEnumerator setp5()
    {
        yield return new WaitForSeconds(80.0f);

        foreach (CharecterBaseScript tep in Global.enemy)
        {
            if (tep != null && tep.HPValue > 0.0f)
            {
                AI tepai = tep.GetComponent<AI>();
                if (tepai != null)
                {
                    tepai.GoRallyPoint(0);
                }
            }
        }

        yield return new WaitForSeconds(100.0f);
        StartCoroutine("CheckEmemy1");
    }
    /// <summary>
    /// Polls once a second. The loop breaks at the first living enemy, so most is only 0 or 1. It
    /// moves on only when no enemy lives, all three heroes live, and Avery's z is past 78; at z 75
    /// it retries a second later.
    /// </summary>
    private IEnumerator CheckEmemy1()
    {
        yield return new WaitForSeconds(1.0f);
        int most = 0;

        foreach (CharecterBaseScript tep in Global.enemy)
        {
            if (tep != null && tep.HPValue > 0.0f)
            {
                most++;
                break;
            }
        }
        if (most == 0 && Avery.HPValue > 0.0f && Aaron.HPValue > 0.0f && Jessie.HPValue > 0.0f)
        {
            if (Avery.transform.position.z > 78.0f)
            {


                Global.cancaozuo = false;
                duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
                ArrayList com = new ArrayList();
                com.Add("Level2_8_5");
                tepdhk.init(CharecterEnum.Avery, com, "", gameObject, "step6", 0);

                foreach (CharecterBaseScript tep in Global.myteam)
                {
                    if (tep != null && tep.Chartcer != CharecterEnum.Crystal)
                    {
                        // Each non-crystal team member runs to its own random point with x in
                        // 182–189 and z in about 80.3–85, so they gather without stacking.
                        tep.runto(new Vector3(UnityEngine.Random.Range(182.0f, 189.0f), 19.86192f, UnityEngine.Random.Range(80.31636f, 85.0f)),0.0f,false);
                    }
                }
            }
            else
            {
                StartCoroutine("CheckEmemy1");
            }
        }
        else
        {
            StartCoroutine("CheckEmemy1");
        }
    }


    /// <summary>
    /// Starts the thunder loop, places a crystal already set to TeamEnum.C through preown and
    /// Occupying, opens the dialogue toward step7, and switches to boss music.
    /// </summary>
    private void step6()
    {
        StartCoroutine("shackcam");
        bud = ((GameObject)Instantiate(Crystal, new Vector3(351.5532f, 19.58545f, 78.90496f), Quaternion.identity)).GetComponent<bulidScript>();
        bud.Lv = Global.pinjunLevel;
        bud.preown = TeamEnum.C;
        bud.Occupying();




        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_6");
        tepdhk.init(CharecterEnum.Jessie, com, "", gameObject, "step7",3);

        Global.cancaozuo = false;

        cm.playBossMuisc();
    }

    /// <summary>
    /// Widens the camera bounds eastward, moves the fog focus, zooms the view out to
    /// Global.maxdistance in 0.5 seconds, and moves the camera for one second, with step8done on
    /// completion.
    /// </summary>
    private void step7()
    {
        Global.cancaozuo = false;
        cm.setMaxPostion(new Vector3(137.1107f, 65f, -59.26538f), new Vector3(293.3973f, 65f, 100f));
        fow.position = new Vector3(231.4277f, 19.45549f, 79.47094f);
        fow.GetComponent<FogOfWar>().reset();

        tepview = cm.cam.fieldOfView;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", tepview, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 209.0114f, "z", 29.03997f, "time", 1.0f, "EaseType", "easeInOutQuad",
            "onComplete", "step8done", "onCompleteTarget", this.gameObject));

        this.tbpan.idealPos = new Vector3(209.0114f, 65f, 29.03997f);

    }

    /// <summary>
    /// onUpdate receiver for every field-of-view tween in this script; each tick writes the tweened
    /// value straight to the camera.
    /// </summary>
    void HPBar1Tweenb(float val)
    {
        this.cm.cam.fieldOfView = val;
    }

    private void step8done()
    {
        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_7");

        tepdhk.init(CharecterEnum.Aaron, com, "", gameObject, "step9",0);
        Global.cancaozuo = false;
    }

    private void step9()
    {
        StartCoroutine("breakBriage");
    }
    /// <summary>
    /// Receives the onComplete of breakBriage's camera move; it does nothing because that coroutine
    /// drives the sequence with its own waits.
    /// </summary>
    private void step9done()
    {

    }
    /// <summary>
    /// Restores the saved view, gives control back after one second, then waits 48 more before the
    /// bridge breaks, 49 seconds after step9.
    /// </summary>
    private IEnumerator breakBriage()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", Global.maxdistance, "to", tepview, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 190.0707f, "z", 28.32001f, "time", 1.0f, "EaseType", "easeInOutQuad",
            "onComplete", "step9done", "onCompleteTarget", this.gameObject));

        this.tbpan.idealPos = new Vector3(190.0707f, 65f, 28.32001f);



        yield return new WaitForSeconds(1.0f);
        Global.cancaozuo = true;
        yield return new WaitForSeconds(48.0f);

        brgzhangai.SetActive(true);

        icesmok.SetActive(true);

        NGUITools.PlaySound(breakSd);
        NGUITools.PlaySound(breakSd1);

        iTween.ShakePosition(cm.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 1.5f);

        // Adding a Rigidbody hands the bridge to physics so it falls.
        breakBrg.AddComponent<Rigidbody>();
        // Team members strictly between x 196.7137 and 279 that are alive and not crystals are
        // frozen, lose their NavAge and get a Rigidbody to fall; one at x 200 is caught, one at x
        // 280 is not.
        foreach (CharecterBaseScript tep in Global.myteam)
        {
            if (tep.transform.position.x > 196.7137f)
            {
                if (tep.transform.position.x < 279.0f && tep.HPValue > 0.0f && tep.Chartcer != CharecterEnum.Crystal)
                {
                    tep.isFreeZe = true;
                    tep.NavAge.enabled = false;
                    tep.gameObject.AddComponent<Rigidbody>();
                }
            }
        }
        yield return new WaitForSeconds(3.0f);

        icesmok.SetActive(false);

        // iszhanting is set and cleared in the same frame around the kill pass, with no wait
        // between.
        Global.iszhanting = true;

        // The frozen units are killed here after a 3 second wait; this pass uses the same x range
        // as the freeze pass, so only living non-crystal team members on the bridge die.
        foreach (CharecterBaseScript tep in Global.myteam)//判断击杀冰中人物
        {
            if (tep != null)
            {
                if (tep.transform.position.x > 196.7137f && tep.transform.position.x < 279.0f && tep.HPValue > 0.0f && tep.Chartcer != CharecterEnum.Crystal)
                {
                    tep.behit(9999, null,null,Resist.Physical);
                }
            }
        }

        Global.iszhanting = false;
        // Stops the thunder loop; this works by name because every shackcam restart is also
        // started by name.
        StopCoroutine("shackcam");

        yield return new WaitForSeconds(2.0f);
        // CheckDeath sets iszhanting true when all heroes die, so after a wipe this check skips
        // the follow-up dialogue.
        if(!Global.iszhanting)
        {
        Global.cancaozuo = false;
        fow.position = new Vector3(366.1851f, 19.45549f, 79.47094f);
        fow.GetComponent<FogOfWar>().reset();
        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_8");
        com.Add("Level2_8_9");
        // The dialogue is voiced by the first living hero in the order Avery, Aaron, with Jessie
        // used when neither of the first two is alive.
        if (Avery.HPValue > 0.0f)
        {
            tepdhk.init(CharecterEnum.Avery, com, "", gameObject, "step10",0);
        }
        else if (Aaron.HPValue > 0.0f)
        {
            tepdhk.init(CharecterEnum.Aaron, com, "", gameObject, "step10",0);
        }
        else
        {
            tepdhk.init(CharecterEnum.Jessie, com, "", gameObject, "step10",0);
        }
        }
    }

    /// <summary>
    /// Removes the bridge, moves the bounds to the boss area, spawns the boss at Global.pinjunLevel
    /// with a five-unit fog revealer so it shows during its entrance, and zooms out toward it, with
    /// step10done on completion.
    /// </summary>
    private void step10()
    {
        Destroy(breakBrg);

        cm.setMaxPostion(new Vector3(291.3885f, 65f, -59.26538f), new Vector3(411.4714f, 65f, 86.0f));
        en2boss = ((GameObject)Instantiate(en2boss.gameObject, new Vector3(353.0573f, 17.74129f, 73.73147f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

        en2boss.Lv = Global.pinjunLevel;

        en2boss.gameObject.AddComponent<FogOfWarRevealer>().radius = 5.0f;

        en2boss.runto(new Vector3(351.0f, 17.74129f, 73.73147f), 0.0f, false);
        Global.cancaozuo = false;
        tepview = cm.cam.fieldOfView;

        // Stays true through the boss introduction until step11done clears it.
        Global.iszhanting = true;

        iTween.ValueTo(this.gameObject, iTween.Hash("from", tepview, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 351.899f, "z", 17.85703f, "time", 1.0f, "EaseType", "easeInOutQuad",
            "onComplete", "step10done", "onCompleteTarget", this.gameObject));

        this.tbpan.idealPos = new Vector3(351.899f, 65f, 17.85703f);
    }

    private void step10done()
    {
        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_10");
        tepdhk.init(CharecterEnum.EN2Boss, com, "", gameObject, "step11", 0);
    }

    /// <summary>
    /// Zooms back to the view saved in step10 and returns the camera west, with step11done on
    /// completion.
    /// </summary>
    private void step11()
    {
        Global.cancaozuo = false;

        iTween.ValueTo(this.gameObject, iTween.Hash("from", Global.maxdistance, "to", tepview, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 299.2986f, "z", 22.98382f, "time", 1.0f, "EaseType", "easeInOutQuad",
            "onComplete", "step11done", "onCompleteTarget", this.gameObject));

        this.tbpan.idealPos = new Vector3(299.2986f, 65f, 22.98382f);
    }

    /// <summary>
    /// Swaps the boss's revealer for its visibility checker, so it is shown only under normal fog
    /// rules, then returns control and starts polling for the boss's death.
    /// </summary>
    private void step11done()
    {
        en2boss.gameObject.GetComponent<FogOfWarVisbilityChecker>().enabled = true;
        en2boss.gameObject.GetComponent<FogOfWarRevealer>().enabled = false;
        Global.iszhanting = false;
        Global.cancaozuo = true;

        StartCoroutine("levelOver");
    }
    #region 打雷
    /// <summary>
    /// Plays a random thunder clip and shakes the camera; Random.Range(0, 4) yields 0 to 3, so a
    /// second short shake follows a quarter of the time. It then waits 2.2 to 5.5 seconds and
    /// starts itself again.
    /// </summary>
    private IEnumerator shackcam()
    {
        NGUITools.PlaySound(thunder[UnityEngine.Random.Range(0, thunder.Length)]);
        iTween.ShakePosition(cm.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.6f);

        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            yield return new WaitForSeconds(0.6f);
            iTween.ShakePosition(cm.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.3f);
        }

        yield return new WaitForSeconds(UnityEngine.Random.Range(2.2f, 5.5f));
        StartCoroutine("shackcam");
    }
    #endregion
    #region 检测赢死
    /// <summary>
    /// Checks every 0.01 seconds whether all three heroes are dead; otherwise it starts itself
    /// again.
    /// </summary>
    private IEnumerator CheckDeath()
    {
        yield return new WaitForSeconds(0.01f);
        if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0)
        {

            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript tep in Global.myteam)
            {
                if(tep != null)
                {
                    // Every remaining team member, crystals included, is killed once all heroes
                    // are down.
                    tep.behit(99999.0f, null, null, Resist.Physical);
                }
            }
            // WaitForSeconds uses scaled time, so at a scale of 0.2 the next 0.6-second wait lasts
            // about three real seconds.
            Time.timeScale = 0.2f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10.0f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 1.0f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);
            // The shared islevelOver flag lets only the first of a loss or a win open its end
            // screen.
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                Instantiate(Resources.Load("UI/Lose"));
            }
        }
        else
        {
            StartCoroutine("CheckDeath");
        }
    }
    /// <summary>
    /// Polls the boss's HP every 0.01 seconds. On its death it kills every other enemy, unlocks
    /// stage 4 if needed, plays the slow-motion zoom, halts living heroes, waits two seconds, and
    /// runs the closing dialogues.
    /// </summary>
    private IEnumerator levelOver()
    {
        yield return new WaitForSeconds(0.01f);
        if (en2boss.HPValue <= 0.0f)
        {
            Global.iszhanting = true;
            Global.cancaozuo = false;
            foreach (CharecterBaseScript tep in Global.enemy)
            {
                if (tep != null)
                {
                    if (tep.Chartcer != CharecterEnum.EN2Boss)
                    {
                        tep.behit(99999.0f, null, null, Resist.Physical);
                    }
                }
            }
            if(Global.LevelUnlock < 4)//判断如果末解锁关卡
            {
                Global.UnlockBigLevel(4);//解锁
            }

            Time.timeScale = 0.2f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10.0f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);

            Time.timeScale = 1.0f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);

            if (!Global.islevelOver)
            {
                Global.islevelOver = true;


                // HP is checked first so NavAge.Stop is called only on living heroes.
                if (Avery.HPValue > 0.0f)
                {
                    Avery.NavAge.Stop();
                }
                if (Aaron.HPValue > 0.0f)
                {
                    Aaron.NavAge.Stop();
                }
                if (Jessie.HPValue > 0.0f)
                {
                    Jessie.NavAge.Stop();
                }


                yield return new WaitForSeconds(2.0f);

                duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
                ArrayList com = new ArrayList();
                com.Add("Level2_8_11");

                tepdhk.init(CharecterEnum.Avery, com, "", gameObject, "setp13",0);
            }
        }
        else
        {
            StartCoroutine("levelOver");
        }
    }
    /// <summary>
    /// setp13, setp14 and setp15 form the closing dialogue chain, each naming the next, ending in
    /// doaddmoney.
    /// </summary>
    private void setp13()
    {
        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_12");

        tepdhk.init(CharecterEnum.EN2Boss, com, "", gameObject, "setp14",0);
    }
    private void setp14()
    {
        duihuakuang tepdhk = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com = new ArrayList();
        com.Add("Level2_8_13");

        tepdhk.init(CharecterEnum.Jessie, com, "", gameObject, "setp15",0);
    }

    private void setp15()
    {
        doaddmoney();
    }
    #endregion
    #region 加钱
    private void doaddmoney()
    {
        Victor tepVic = ((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
        
        // Each hero's pay starts from this one amount; the crystal reward uses its own base. With
        // rstxishu at 1.0 both pass through unchanged apart from int truncation.
        int avery = (int)(Global.LevelOverGetMoney(5000, 108) * rstxishu);
        int crystal = (int)(Global.LevelOverGetMoney(8000, 98) * rstxishu);
        int Ajiaoqian = avery;
        int Jjiaoqian = avery;
        int Zjiaoqian = avery;

        // A hero with any recorded death keeps 80 percent, truncated: 5000 becomes 4000. Zjiaoqian
        // is the amount cut by AaronDeath.
        if (Global.AveryDeath > 0)//扣钱
        {
            Ajiaoqian = (int)(Ajiaoqian * 0.8);
        }
        if (Global.JessieDeath > 0)
        {
            Jjiaoqian = (int)(Jjiaoqian * 0.8);
        }
        if (Global.AaronDeath > 0)
        {
            Zjiaoqian = (int)(Zjiaoqian * 0.8);
        }
        List<int> tepitems = new List<int>();

        // Five independent rolls over 0–9999: below 500 (5 percent) calls getoverItems(1, 2),
        // 500–999 (5 percent) calls (1, 1), 1000–1999 (10 percent) calls (1, 0), and the remaining
        // 80 percent add nothing.
        for (int i = 0; i < 5; i++)
        {
            int tep = UnityEngine.Random.Range(0, 10000);
            if (tep < 500)
            {
                tepitems.AddRange(Global.getoverItems(1, 2));
            }
            else if (tep < 1000)
            {
                tepitems.AddRange(Global.getoverItems(1, 1));
            }
            else if (tep < 2000)
            {
                tepitems.AddRange(Global.getoverItems(1, 0));
            }
        }

        // The three hero amounts, the crystal amount and the collected items all go to the Victor
        // screen in one call.
        tepVic.init(Ajiaoqian, Jjiaoqian, Zjiaoqian, crystal, tepitems);
    }
    #endregion
}
