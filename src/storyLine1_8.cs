/*
 * Drives one story level as a chain of scripted steps. Start spawns the three heroes, the farms
 * and the temple; each later step opens a dialog, tweens the camera or the doors, or spawns
 * enemies, and names the method that follows it. Control passes along in two ways: through the
 * method name given to duihuakuang.init, and through iTween onComplete callbacks aimed at this
 * object. Coroutines that restart themselves hold each phase until no team C enemy is left, while
 * levelOver and CheckDeath poll side by side for victory or defeat. State is shared through fields
 * (the spawned heroes, the final-fight squad, saved camera values) and through static Global flags
 * such as cancaozuo, iszhanting and islevelOver.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class storyLine1_8 : MonoBehaviour
{
    public string NowLevel;
    /// <summary>
    /// Any value set in the inspector is replaced in Awake by the CameraScript found on the object
    /// named MainCamera.
    /// </summary>
    public CameraScript cm;
    /// <summary>
    /// Each hero field starts as a prefab and is replaced in Start by the CharecterBaseScript of
    /// the spawned copy, so every later HP check, runto and NavAge call acts on the scene instance.
    /// </summary>
    public CharecterBaseScript Avery;
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;
    public GameObject Temple;
    public GameObject Farm;
    /// <summary>
    /// Disabled in Start, enabled two seconds in by step1, and destroyed in step6done once the
    /// doors have opened.
    /// </summary>
    public GameObject gateZhangai;
    /// <summary>
    /// step5 rotates both doors to y = 90, and OpenGate turns the left one to 180 and the right one
    /// to 0; only the left door's tween carries the completion callback, so each door move fires
    /// its next step exactly once.
    /// </summary>
    public GameObject leftDoor;
    public GameObject rightDoor;
    TBPan tbpan;
    public List<BoxCollider> RallyPoint;
    /// <summary>
    /// Overwritten at every spawn, so it holds only the AI of the enemy handled most recently; each
    /// use reads it right after assigning it.
    /// </summary>
    private AI enAi;
    /// <summary>
    /// Dialog prefab loaded from Resources in Start; each step instantiates a fresh copy of it.
    /// </summary>
    private GameObject dhk;
    public Vector3[] MonsterPiont = new Vector3[35];
    public GameObject EN1;
    public GameObject EN2;
    public GameObject EN3;
    public GameObject EN1Boss2;
    public GameObject EN1Boss;
    public AudioClip appearSound;
    public AudioClip closeDoor;

    public GameObject bossShowEff;
    public AudioClip bossshowSound;

    /// <summary>
    /// The seven ground enemies of the final fight, kept in spawn order: five EN1 at indices 0–4,
    /// then two EN2 at 5 and 6. setp12 reads only indices 0–4.
    /// </summary>
    private List<CharecterBaseScript> team1 = new List<CharecterBaseScript>();

    /// <summary>
    /// Field of view saved in CheckMonsterDeath1 just before the zoom to 25; setp8 tweens back to
    /// this value.
    /// </summary>
    private float nowcamdis;
    private EN1Boss2Script en1bs2script;
    private CharecterBaseScript fEN2;
    private CharecterBaseScript[] findcharcter;
    /// <summary>
    /// Camera position saved before the final-fight pan; setp12 tweens the camera back to it.
    /// </summary>
    private Vector3 camorigin;
    public GameObject starZhangai;
    private CharecterBaseScript en1boss;
    /// <summary>
    /// Multiplier on both money and experience in doaddmoney; at 1 it leaves the computed amounts
    /// as they are.
    /// </summary>
    private float rstxishu = 1f;

    void Awake()
    {
        // Awake runs before this object's Start, so cm is set before Start reads its TBPan
        // component and before any step tweens it.
        cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
        cm.transform.position = new Vector3(-29.72561f, 65f, -50.4233f);
    }

    private void Start()
    {
        Global.Team = TeamEnum.A;

        // Global's members are static and survive a scene load, so the lists are emptied and
        // Global.RallyPoint is pointed at this level's own colliders before anything is spawned.
        Global.builds.Clear();
        Global.enemy.Clear();
        Global.myteam.Clear();
        Global.RallyPoint.Clear();
        Global.RallyPoint = RallyPoint;

        Global.NowLevel = NowLevel;

        gateZhangai.SetActive(false);

        Global.cancaozuo = false;

        //每关卡开始执行的协同
        StartCoroutine("step1");
        // step1, started just above, runs only as far as its first yield (a 2 s wait) before
        // control returns here, so tbpan and dhk are assigned before step1 needs them.
        tbpan = cm.GetComponent<TBPan>();
        dhk = (GameObject)Resources.Load("UI/DHK");

        // Every hero field is swapped from the prefab to the instance's component; all later code
        // depends on these fields pointing at objects in the scene.
        GameObject instantiatedObject111 = (GameObject)Instantiate(Avery.gameObject, new Vector3(-34.1673f, 3.25f, 27.60022f), Quaternion.identity);
        Avery = instantiatedObject111.GetComponent<CharecterBaseScript>();
       
        GameObject instantiatedObject112 =(GameObject)Instantiate(Jessie.gameObject, new Vector3(-39.61642f, 3.25f, 26.85999f), Quaternion.identity);
        Jessie = instantiatedObject112.GetComponent<CharecterBaseScript>();
        
        GameObject instantiatedObject113 = (GameObject)Instantiate(Aaron.gameObject, new Vector3(-38f, 3.25f, 29.63693f), Quaternion.identity);
        Aaron = instantiatedObject113.GetComponent<CharecterBaseScript>();

        

        // Started only after the three heroes exist, because it reads their HP values.
        StartCoroutine("CheckDeath");
        // Twelve farms and one temple go to fixed points; addenemy later sends some enemies to
        // occupy the Temple building type.
        Instantiate(Farm, new Vector3(58.73733f, 0.01063347f, 28.03268f), Quaternion.identity);
        Instantiate(Farm, new Vector3(62.90908f, 0.02717829f, 23.82524f), Quaternion.identity);
        Instantiate(Farm, new Vector3(58.55343f, 0.0581665f, 19.68682f), Quaternion.identity);
        Instantiate(Farm, new Vector3(65.27908f, 0.02669907f, 34.82204f), Quaternion.identity);
        Instantiate(Farm, new Vector3(73.68517f, 0.0762825f, 34.76905f), Quaternion.identity);
        Instantiate(Farm, new Vector3(69.41258f, 0.01424217f, 30.66573f), Quaternion.identity);
        Instantiate(Farm, new Vector3(79.96664f, 0.1499252f, 27.76239f), Quaternion.identity);
        Instantiate(Farm, new Vector3(75.70795f, 0.04752159f, 23.65864f), Quaternion.identity);
        Instantiate(Farm, new Vector3(79.71115f, 0.08556366f, 19.49546f), Quaternion.identity);
        Instantiate(Farm, new Vector3(69.1387f, 0.01673508f, 16.05466f), Quaternion.identity);
        Instantiate(Farm, new Vector3(64.89742f, 0.08709145f, 12.04981f), Quaternion.identity);
        Instantiate(Farm, new Vector3(73.21523f, 0.02634811f, 11.98107f), Quaternion.identity);

        Instantiate(Temple, new Vector3(70.14655f, 0.0001239777f, 22.88692f), Quaternion.identity);
    }


    /// <summary>
    /// Waits 2 s, enables the gate blocker and shows Jessie's opening line with cancaozuo set.
    /// After 1 s more it clears cancaozuo and pans the camera to x = 5 over 2 s; the dialog names
    /// step2 as its next step.
    /// </summary>
    IEnumerator step1()
    {
        yield return new WaitForSeconds(2f);
        gateZhangai.SetActive(true);
        Global.cancaozuo = true;
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_1");

        d.init(CharecterEnum.Jessie, com1, string.Empty, gameObject, "step2", 1);
        yield return new WaitForSeconds(1f);
        Global.cancaozuo = false;
        iTween.MoveTo(cm.gameObject,
               iTween.Hash("x", 5f, "time", 2f, "EaseType", "easeInOutQuad", "onComplete", "step2done", "onCompleteTarget", gameObject));
        // TBPan's idealPos gets the same end point as the tween, with y kept at 65 and z left
        // where it is; the same pairing comes with every camera move below.
        tbpan.idealPos = new Vector3(5f, 65f, cm.transform.position.z);
    }

    void step2()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_2");

        d.init(CharecterEnum.Avery, com1,string.Empty, gameObject, "step3", 1);
    }

    void step3()
    {
        StartCoroutine("dosetp3");
    }

    /// <summary>
    /// Spawns four enemies at fixed points, 0.2 s apart: two EN2 and then two EN3, each at a level
    /// from Global.getRandomLv(15) and each marked by an effect object from CFX_SpawnSystem and the
    /// appear sound. The dialog opens straight after the last spawn, with no wait, and names step4.
    /// </summary>
    IEnumerator dosetp3()
    {
        GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(20.109438f, 3.655919f, 27.85594f);
        NGUITools.PlaySound(appearSound);
        GameObject makeenemy2 = (GameObject)Instantiate(EN2, new Vector3(20.109438f, 3.655919f, 27.85594f), Quaternion.identity);
        CharecterBaseScript enemy = makeenemy2.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        yield return new WaitForSeconds(0.2f);

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(23.862762f, 3.655919f, 25.31757f);
        NGUITools.PlaySound(appearSound);
        makeenemy2 = (GameObject)Instantiate(EN2, new Vector3(23.862762f, 3.655919f, 25.31757f), Quaternion.identity);
        enemy = makeenemy2.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        yield return new WaitForSeconds(0.2f);

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(20.802073f, 3.849198f, 21.64112f);
        NGUITools.PlaySound(appearSound);
        makeenemy2 = (GameObject)Instantiate(EN3, new Vector3(20.802073f, 3.849198f, 21.64112f), Quaternion.identity);
        enemy = makeenemy2.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        yield return new WaitForSeconds(0.2f);

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(16.29657f, 3.849198f, 24.31099f);
        NGUITools.PlaySound(appearSound);
        makeenemy2 = (GameObject)Instantiate(EN3, new Vector3(16.29657f, 3.849198f, 24.31099f), Quaternion.identity);
        enemy = makeenemy2.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();

        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_3");

        d.init(CharecterEnum.EN2, com1,string.Empty, gameObject, "step4", 1);
    }

    void step4()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_4");

        d.init(CharecterEnum.EN3, com1,string.Empty, gameObject, "step5", 1);

    }

    /// <summary>
    /// Swings both doors to y = 90 over 0.5 s and plays the door sound; only the left door's tween
    /// calls step5done.
    /// </summary>
    void step5()
    {
        iTween.RotateTo(leftDoor,
			iTween.Hash("y", 90f,
						"time", 0.5f,
						"EaseType", "easeInOutQuad",
                      "onComplete","step5done",
                      "onCompleteTarget",gameObject));

        iTween.RotateTo(rightDoor,
			iTween.Hash("y", 90f,
						"time", 0.5f,
						"EaseType", "easeInOutQuad"));
        NGUITools.PlaySound(closeDoor);
    }

    void step5done()
    {
        // Collects every CharecterBaseScript in the scene and calls GoAttack(true) on each team C
        // character still above 0 HP; null entries and dead ones are skipped.
        CharecterBaseScript[] findcharcter = (CharecterBaseScript[])FindObjectsOfType(typeof(CharecterBaseScript));
        foreach (CharecterBaseScript ttt in findcharcter)
        {
            if (ttt != null && ttt.thisTeam == TeamEnum.C && ttt.HPValue > 0f)
            {
                enAi = ((GameObject)ttt.gameObject).GetComponent<AI>();
                enAi.GoAttack(true);
            }
        }
        Global.cancaozuo = false;

        // Pans back to x ≈ −29.99 over 1.5 s with cancaozuo cleared; step55done sets it again and
        // shows Aaron's line.
        iTween.MoveTo(cm.gameObject,
               iTween.Hash("x", -29.99014f, "time", 1.5f, "EaseType", "easeInOutQuad", "onComplete", "step55done", "onCompleteTarget", gameObject));
        tbpan.idealPos = new Vector3(-29.99014f, 65f, cm.transform.position.z);

    }

    void step55done()
    {
        Global.cancaozuo = true;
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_5");

        // The next-step name given here is empty, unlike in every dialog before it.
        d.init(CharecterEnum.Aaron, com1, string.Empty, gameObject, string.Empty, 1);
    }

    /// <summary>
    /// Plays the door sound and swings the left door to 180 and the right door to 0 over 0.5 s;
    /// completion of the left door runs step6done.
    /// </summary>
    void OpenGate()
    {
        NGUITools.PlaySound(closeDoor);
        iTween.RotateTo(leftDoor,
			iTween.Hash("y", 180f,
						"time", 0.5f,
						"EaseType", "easeInOutQuad",
                      "onComplete","step6done",
                      "onCompleteTarget",gameObject));

        iTween.RotateTo(rightDoor,
			iTween.Hash("y", 0f,
						"time", 0.5f,
						"EaseType", "easeInOutQuad"));
    }

    void step6done()
    {
        // Removes the object named Gate and the gate blocker, then begins waiting for the area to
        // be cleared.
        Destroy(GameObject.Find("Gate"));
        Destroy(gateZhangai);

        StartCoroutine("CheckMonsterDeath1");
    }

    /// <summary>
    /// Polls for any object tagged C. Each pass waits 1.5 s; while one exists it waits another 0.3
    /// s and starts a fresh copy of itself before ending, so a check comes about every 1.8 s and
    /// only one copy runs at a time. Once none is found, it moves on to the temple phase.
    /// </summary>
    IEnumerator CheckMonsterDeath1()
    {
        yield return new WaitForSeconds(1.5f);

        if (GameObject.FindGameObjectsWithTag("C").Length > 0)
        {
            yield return new WaitForSeconds(0.3f);
            StartCoroutine("CheckMonsterDeath1");
        }
        else
        {
            // Each hero is sent to a fixed point between x ≈ 41.8 and x ≈ 49.1.
            Avery.runto(new Vector3(49.10914f, 3.191142f, 22.46739f), 0f, false);
            Aaron.runto(new Vector3(45.1458f, 3.17778f, 27.4243f), 0f, false);
            Jessie.runto(new Vector3(41.80974f, 3.203371f, 20.7192f), 0f, false);

            // This EN3 goes on a high ledge (y ≈ 18.45) and steps 0.7 units in x. Its AI is then
            // disabled, so it only stands there.
            GameObject makeenemy2 = (GameObject)Instantiate(EN3, new Vector3(87.89741f, 18.44595f, 15.96775f), Quaternion.identity);
            CharecterBaseScript enemy = makeenemy2.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.getRandomLv(15);
            enAi = enemy.GetComponent<AI>();
            enemy.runto(new Vector3(87.2f, 18.44595f, 15.96775f), 0f, false);
            enAi.enabled = false;

            Global.cancaozuo = false;
            // The two corners passed here span x 12.39–81, which includes the pan target x ≈ 80.81
            // set just below.
            cm.setMaxPostion(new Vector3(12.388773f, 65f, -63.43559f), new Vector3(81f, 65f, -23.0672f));
            nowcamdis = cm.cam.fieldOfView;

            iTween.MoveTo(cm.gameObject,
                   iTween.Hash("x", 80.81075f, "z", -50.92168f, "time", 2f, "EaseType", "easeInOutQuad", "onComplete", "step75done", "onCompleteTarget", gameObject));
            tbpan.idealPos = new Vector3(80.81075f, 65f, -50.92168f);

            yield return new WaitForSeconds(1f);

            // One second into the 2 s pan, the field of view eases over 1 s from the saved value
            // to 25; iTween hands each intermediate value to HPBar0Tween.
            iTween.ValueTo(gameObject, iTween.Hash("from", nowcamdis, "to", 25f, "time", 1f, "onUpdate", "HPBar0Tween", "EaseType", "easeInOutQuad"));
        }
    }

    /// <summary>
    /// The wave coroutine starts at the same moment the dialog opens, so its timeline counts from
    /// here and not from when the dialog closes.
    /// </summary>
    void step75done()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_6");

        d.init(CharecterEnum.EN3, com1, string.Empty, gameObject, "setp8", 1);


        StartCoroutine("addenemy");
    }

    /// <summary>
    /// Pans back to x ≈ 52.87 and eases the field of view from 25 back to the saved value over the
    /// same 2 s; step8done sets cancaozuo again.
    /// </summary>
    void setp8()
    {
        Global.cancaozuo = false;

        iTween.MoveTo(cm.gameObject,
               iTween.Hash("x", 52.86745f, "z", -50.92168f, "time", 2f, "EaseType", "easeInOutQuad", "onComplete", "step8done", "onCompleteTarget", gameObject));
        tbpan.idealPos = new Vector3(52.86745f, 65f, -50.92168f);

        iTween.ValueTo(gameObject, iTween.Hash("from", 25f, "to", nowcamdis, "time", 2f, "onUpdate", "HPBar0Tween", "EaseType", "easeInOutQuad"));
    }

    void step8done()
    {
        Global.cancaozuo = true;
    }

    /// <summary>
    /// Spawns 19 enemies on a fixed timeline at x = 115.64, each with a z drawn between 17.48 and
    /// 25.30. Traced through the waits, the spawns come at 0, 2, 32, 34, 54, 55, 56, 76, 78, 108,
    /// 113, 128, 158, 159, 179 and 184 s, then three EN1 at once at 209 s. Each is told either to
    /// occupy (Temple or None) or to attack; after the last spawn CheckMonsterDeath2 starts.
    /// </summary>
    IEnumerator addenemy()
    {
        GameObject makeenemy = (GameObject)Instantiate(EN2, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
        CharecterBaseScript enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
        // Two 1 s waits in a row make a 2 s gap.
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
         makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoAttack(true);
        yield return new WaitForSeconds(30f);

        makeenemy = (GameObject)Instantiate(EN2, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
        yield return new WaitForSeconds(2f);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoAttack(true);
        yield return new WaitForSeconds(20f);

        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
        yield return new WaitForSeconds(1f);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
        yield return new WaitForSeconds(1f);
        makeenemy = (GameObject)Instantiate(EN2, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.None, false);

        yield return new WaitForSeconds(20f);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.None, false);

        yield return new WaitForSeconds(2f);
        makeenemy = (GameObject)Instantiate(EN2, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.None, false);

        yield return new WaitForSeconds(30f);

        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoAttack(true);
        yield return new WaitForSeconds(5f);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoAttack(true);

        yield return new WaitForSeconds(15f);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoAttack(true);
        yield return new WaitForSeconds(30f);

        makeenemy = (GameObject)Instantiate(EN2, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
        yield return new WaitForSeconds(1f);
        makeenemy = (GameObject)Instantiate(EN2, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.None, false);
        yield return new WaitForSeconds(20f);

        makeenemy = (GameObject)Instantiate(EN2, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
        yield return new WaitForSeconds(5f);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoAttack(true);

        yield return new WaitForSeconds(25f);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
         // These three spawns share one frame, with no wait between them.
         makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.Temple, false);
        makeenemy = (GameObject)Instantiate(EN1, new Vector3(115.6383f, 3.5f, UnityEngine.Random.Range(17.47891f, 25.30036f)), Quaternion.identity);
         enemy = makeenemy.GetComponent<CharecterBaseScript>();
        enemy.Lv = Global.getRandomLv(15);
        enAi = enemy.GetComponent<AI>();
        enAi.GoOccupy(true, BulidingEnum.None, false);


        StartCoroutine("CheckMonsterDeath2");
    }

    /// <summary>
    /// Uses the same 1.5 s + 0.3 s restart pattern as CheckMonsterDeath1, but scans every
    /// CharecterBaseScript for team C rather than the C tag, and counts a team C character whatever
    /// its HP.
    /// </summary>
    IEnumerator CheckMonsterDeath2()
    {
        yield return new WaitForSeconds(1.5f);
        bool hasenemy=false;
        findcharcter = (CharecterBaseScript[])FindObjectsOfType(typeof(CharecterBaseScript));
        foreach (CharecterBaseScript ttt in findcharcter)
        {
            if (ttt != null && ttt.thisTeam == TeamEnum.C)
            {
                hasenemy=true;
                break;
            }
        }
        
        if (hasenemy)
        {
            yield return new WaitForSeconds(0.3f);
            StartCoroutine("CheckMonsterDeath2");
        }
        else
        {
            // iszhanting is set and cancaozuo cleared while the final fight is set up; setp12
            // clears iszhanting again.
            Global.iszhanting = true;
            Global.cancaozuo = false;
            //fEN2
            GameObject makeenemy2 = (GameObject)Instantiate(EN2, new Vector3(145.7851f, 4.174952f, 18.57754f), Quaternion.identity);
            // fEN2 is kept in a field, scaled by 1.2 and walked 2 units in x to x ≈ 143.79; setp10
            // deals it 999 damage when the boss drops in at nearly the same spot.
            fEN2 = makeenemy2.GetComponent<CharecterBaseScript>();
            fEN2.Lv = Global.getRandomLv(15);
            fEN2.runtoBrige(new Vector3(143.7851f, 4.174952f, 18.57754f), 0f, false);
            fEN2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);


            // The EN1Boss2 is flagged through its own script, and setp10 later points its target
            // at the main boss. From here on, every spawn uses Global.pinjunLevel instead of a
            // random level.
            GameObject makeenemy1 = (GameObject)Instantiate(EN1Boss2, new Vector3(174.8744f, 12.21335f, 25.60866f), Quaternion.identity);
            CharecterBaseScript enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runtoBrige(new Vector3(170.8896f, 12.21335f, 25.60866f), 0f, false);
            en1bs2script = ((GameObject)enemy.gameObject).GetComponent<EN1Boss2Script>();
            en1bs2script.isboss = true;
             makeenemy1 = (GameObject)Instantiate(EN3, new Vector3(174.75f, 12.35896f, 22.48092f), Quaternion.identity);
             enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(171.0591f, 12.35896f, 22.48092f), 0f, false);

            makeenemy1 = (GameObject)Instantiate(EN3, new Vector3(174.75f, 12.35896f, 29.97085f), Quaternion.identity);
            enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(171.0591f, 12.35896f, 29.97085f), 0f, false);
            
             // The two EN2 placed far out at z ≈ 48.45 and z ≈ −4.71 are not added to team1.
             makeenemy1 = (GameObject)Instantiate(EN2, new Vector3(170.1543f, 13.20907f, 48.44879f), Quaternion.identity);
             enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(167.8652f, 12.35896f, 48.44879f), 0f, false);
            makeenemy1 = (GameObject)Instantiate(EN2, new Vector3(170.1543f, 13.20907f, -4.713966f), Quaternion.identity);
            enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(167.8652f, 12.35896f, -4.713966f), 0f, false);

             // Order matters: the five EN1 go into team1 first, so setp12's loop over indices 0–4
             // covers exactly them and not the two EN2 added after.
             makeenemy1 = (GameObject)Instantiate(EN1, new Vector3(156.6214f, 3.15f, 24.27281f), Quaternion.identity);
             enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(154.6214f, 3.15f, 24.27281f), 0f, false);
            team1.Add(enemy);
            makeenemy1 = (GameObject)Instantiate(EN1, new Vector3(156.6214f, 3.15f, 20.08248f), Quaternion.identity);
            enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(154.6214f, 3.15f, 20.08248f), 0f, false);
            team1.Add(enemy);
            makeenemy1 = (GameObject)Instantiate(EN1, new Vector3(156.6214f, 3.15f, 16.88981f), Quaternion.identity);
            enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(154.6214f, 3.15f, 16.88981f), 0f, false);
            team1.Add(enemy);

             makeenemy1 = (GameObject)Instantiate(EN1, new Vector3(156.6214f, 3.15f, 19.39487f), Quaternion.identity);
             enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(150.6068f, 3.15f, 19.39487f), 0f, false);
            team1.Add(enemy);
            makeenemy1 = (GameObject)Instantiate(EN1, new Vector3(156.6214f, 3.15f, 22.59539f), Quaternion.identity);
            enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(150.6068f, 3.15f, 22.59539f), 0f, false);
            team1.Add(enemy);

             makeenemy1 = (GameObject)Instantiate(EN2, new Vector3(164.0699f, 3.15f, 23.14232f), Quaternion.identity);
             enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(162.0699f, 3.15f, 23.14232f), 0f, false);
            team1.Add(enemy);

             makeenemy1 = (GameObject)Instantiate(EN2, new Vector3(164.0699f, 3.15f, 17.0305f), Quaternion.identity);
             enemy = makeenemy1.GetComponent<CharecterBaseScript>();
            enemy.Lv = Global.pinjunLevel;
            enemy.runto(new Vector3(162.0699f, 3.15f, 17.0305f), 0f, false);
            team1.Add(enemy);

            // Music is muted here; setp12 starts the boss track.
            cm.muteMusic();

            // The position is saved before the bounds and the pan change it, so setp12 can return
            // to the view the player had.
            camorigin = cm.transform.position;
            // These corners span x 71.51–173.10, which includes the pan target x ≈ 152.54.
            cm.setMaxPostion(new Vector3(71.51006f, 65f, -63.43559f), new Vector3(173.1013f, 65f, -23.0672f));

            iTween.MoveTo(cm.gameObject,
                   iTween.Hash("x", 152.5366f, "z", -55.88559f, "time", 2f, "EaseType", "easeInOutQuad", "onComplete", "step9done", "onCompleteTarget", gameObject));
            tbpan.idealPos = new Vector3(152.5366f, 65f, -55.88559f);

            starZhangai.SetActive(false);

        }

    }


    void step9done()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_7");

        // EN2's dialog leads to setp10.
        d.init(CharecterEnum.EN2, com1, string.Empty, gameObject, "setp10", 1);
    }

    void setp10()
    {
        // The main boss spawns at fEN2's spot and drops in from y = 20 through a 0.1 s MoveFrom,
        // while fEN2 takes 999 damage in the same call.
        GameObject makeenemy = (GameObject)Instantiate(EN1Boss, new Vector3(143.6136f, 3.52632f, 17.80441f), Quaternion.identity);
        en1boss = makeenemy.GetComponent<CharecterBaseScript>();
        en1boss.Lv = Global.pinjunLevel;
        iTween.MoveFrom(en1boss.gameObject,
                        new Vector3(143.6136f, 20f, 17.80441f), 0.1f);
        fEN2.behit(999f,null,null,Resist.Physical);

        StartCoroutine("setp11");

        // Reaches the EN1Boss2's CharecterBaseScript through the saved EN1Boss2Script and sets its
        // target to the new boss.
        CharecterBaseScript zzzz = ((GameObject)en1bs2script.gameObject).GetComponent<CharecterBaseScript>();
        zzzz.targetGameobject = en1boss.gameObject;
    }

    /// <summary>
    /// After a 0.01 s wait, shakes the camera by up to 1 unit on each axis for 0.8 s, turns the
    /// boss toward a fixed point and plays the entrance effect and sound at ground level beneath
    /// it. One second later, the boss's dialog leads to setp12.
    /// </summary>
    IEnumerator setp11()
    {
        yield return new WaitForSeconds(0.01f);

        iTween.ShakePosition(cm.gameObject,
                       new Vector3(1f, 1f, 1f), 0.8f);

        en1boss.RotateTowards(new Vector3(140f, 25.52632f, 17.80441f));

        Instantiate(bossShowEff, new Vector3(143.6136f, 2f, 17.80441f), Quaternion.EulerAngles(new Vector3(90f, 0f, 0f)));
        NGUITools.PlaySound(bossshowSound);

        yield return new WaitForSeconds(1f);

        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_8");

        d.init(CharecterEnum.EN1Boss, com1, string.Empty, gameObject, "setp12", 1);
    }

    /// <summary>
    /// Ends the pause, starts the boss music, sends the five EN1 to attack, begins polling for the
    /// boss's death and pans back to camorigin over 1.5 s.
    /// </summary>
    void setp12()
    {
        Global.iszhanting = false;

        cm.playBossMuisc();

        for (int i = 0; i < 5; i++)
        {
            // Index 4 is the highest one read, so team1 must hold at least five entries; the null
            // check only covers an entry with no AI component.
            AI bbb = ((GameObject)team1[i].gameObject).GetComponent<AI>();
            if (bbb != null)
            {
                bbb.GoAttack(true);
            }
        }

        StartCoroutine("levelOver");

        iTween.MoveTo(cm.gameObject,
                      iTween.Hash("x", camorigin.x, "z", camorigin.z, "time", 1.5f, "EaseType", "easeInOutQuad", "onComplete", "", "onCompleteTarget", gameObject));
        tbpan.idealPos = camorigin;
    }

    /// <summary>
    /// Callback for iTween ValueTo: each value it gets becomes the field of view. HPBar1Tweenb does
    /// the same thing; levelOver uses it, and the other zooms use HPBar0Tween.
    /// </summary>
    void HPBar0Tween(float val)
    {
        cm.cam.fieldOfView = val;
    }
    void HPBar1Tweenb(float val)
    {
        cm.cam.fieldOfView = val;
    }

    /// <summary>
    /// Restarts itself after each short wait until the boss's HP reaches 0 or below, then runs the
    /// victory sequence. A yield always lasts at least one frame, so there is at most one check per
    /// frame.
    /// </summary>
    IEnumerator levelOver()
    {
        yield return new WaitForSeconds(0.01f);

        if (en1boss.HPValue <= 0f)
        {
            Global.iszhanting = true;
            Global.cancaozuo = false;

            // Deals 99999 damage to every registered enemy except EN1Boss characters; null entries
            // are skipped.
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                if (ttt != null && ttt.Chartcer != CharecterEnum.EN1Boss)
                {
                    ttt.behit(99999f, null, null, Resist.Physical);
                }
            }
            // Unlocks big level 3 only when the stored unlock is below 3, so a higher unlock is
            // never lowered.
            if (Global.LevelUnlock < 3)
            {
                Global.UnlockBigLevel(3);
            }

            // Slow motion: WaitForSeconds counts scaled time, so the 0.6 s wait below lasts about
            // 3 s of real time at timeScale 0.2.
            Time.timeScale = 0.2f;
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);

            Time.timeScale = 1f;

            // With time back at normal speed, the field of view eases from 10 out to
            // Global.maxdistance over 0.5 s.
            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);

            // CheckDeath uses the same islevelOver flag, so whichever ending reaches its check
            // first is the only one whose dialog or result screen appears.
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                if(Avery.HPValue>0f)
                {
                    Avery.NavAge.Stop();
                }
                if(Aaron.HPValue>0f)
                {
                    Aaron.NavAge.Stop();
                }
                if(Jessie.HPValue>0f)
                {
                    Jessie.NavAge.Stop();
                }

                yield return new WaitForSeconds(2f);

                duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
                ArrayList com1 = new ArrayList();
                com1.Add("level1_8_9");

                // The last argument is 2 here, 0 in the closing dialogs that follow, and 1 in
                // every earlier dialog.
                d.init(CharecterEnum.Avery, com1, string.Empty, gameObject, "setp13", 2);
            }
        }
        else
        {
            StartCoroutine("levelOver");
        }
    }
    /// <summary>
    /// setp13 to setp16 chain four closing dialogs (boss, Aaron, boss, then Avery with two lines)
    /// and end at setp17, which hands out the rewards.
    /// </summary>
    void setp13()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_10");

        d.init(CharecterEnum.EN1Boss, com1, string.Empty, gameObject, "setp14",0);
    }
    void setp14()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_11");

        d.init(CharecterEnum.Aaron, com1, string.Empty, gameObject, "setp15",0);
    }
    void setp15()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_12");

        d.init(CharecterEnum.EN1Boss, com1, string.Empty, gameObject, "setp16",0);
    }
    void setp16()
    {
        duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList com1 = new ArrayList();
        com1.Add("level1_8_13");
        com1.Add("level1_8_14");

        d.init(CharecterEnum.Avery, com1, string.Empty, gameObject, "setp17",0);
    }


    void setp17()
    {
        doaddmoney();
    }

    /// <summary>
    /// Builds the victory screen's rewards: one money amount per hero, one shared experience amount
    /// and up to five item draws, all passed to Victor.init.
    /// </summary>
    void doaddmoney()
    {

        Victor ddd = ((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();

        // rstxishu scales both amounts, and the int cast drops the fraction of the product.
        int getMoney = (int)(Global.LevelOverGetMoney(2000, 108) * rstxishu);
        int getEXP = (int)(Global.LevelOverGetMoney(5000, 98) * rstxishu); //升级经验

        int money1 = getMoney;
        int money2 = getMoney;
        int money3 = getMoney;

        // A hero with any recorded death gets 80% of the amount, truncated: 1000 becomes 800 and
        // 999 becomes 799.
        if (Global.AveryDeath > 0)
        {
            money1 = (int)(money1 * 0.8);
        }
        if (Global.JessieDeath > 0)
        {
            money2 = (int)(money2 * 0.8);
        }
        if (Global.AaronDeath > 0)
        {
            money3 = (int)(money3 * 0.8);
        }

        List<int> itemIds = new List<int>();
        // Five independent draws from 0–9999. Below 500 (5%) adds getoverItems(1, 2), 500–999 (5%)
        // adds getoverItems(1, 1), 1000–1999 (10%) adds getoverItems(1, 0), and the other 80% add
        // nothing. itemIds can therefore end up empty.
        for (int i = 0; i < 5; i++)
        {
            int dlpdf = UnityEngine.Random.Range(0, 10000);
            if (dlpdf < 500)
            {
                itemIds.AddRange(Global.getoverItems(1, 2));
            }
            else if (dlpdf < 1000)
            {
                itemIds.AddRange(Global.getoverItems(1, 1));
            }else if (dlpdf < 2000)
            {
                itemIds.AddRange(Global.getoverItems(1, 0));
            }
        }

        ddd.init(money1, money2, money3, getEXP, itemIds);
    }

    /// <summary>
    /// Restarts itself each frame or so until all three heroes are at 0 HP or below; one living
    /// hero keeps the level going. On a wipe it deals 99999 damage to every registered team member,
    /// runs the same slow-motion zoom as levelOver and shows the Lose screen. That branch does not
    /// restart the poll, so it runs only once.
    /// </summary>
    IEnumerator CheckDeath()
    {
        yield return new WaitForSeconds(0.01f);

        if (Avery.HPValue <= 0f && Jessie.HPValue <= 0f && Aaron.HPValue <= 0f)
        {
            Global.iszhanting = true;
            Global.cancaozuo = false;

            foreach (CharecterBaseScript ttt in Global.myteam)
            {
                if (ttt != null)
                {
                    ttt.behit(99999f, null, null, Resist.Physical);
                }
            }

            // As in levelOver, the 0.6 s waits run on scaled time, so the first lasts about 3 s of
            // real time.
            Time.timeScale = 0.2f;
            iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.5f, "onUpdate", "HPBar0Tween", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);

            Time.timeScale = 1f;

            iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar0Tween", "EaseType", "easeInOutQuad"));

            yield return new WaitForSeconds(0.6f);

            // After a victory islevelOver is already true, so a later wipe still plays the zoom
            // but no Lose screen appears.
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
}
