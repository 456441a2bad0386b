/*
 * Runs one level's scripted tutorial as a chain of steps. Awake places and bounds the camera,
 * Start spawns the three heroes and begins step1, and each later step does one of three things:
 * opens a dialog whose init call names the next step, starts an iTween camera move whose
 * onComplete names it, or starts a polling coroutine that waits for a game condition. Polling
 * coroutines wait, test, and then restart themselves by name through StartCoroutine(string), which
 * is also what lets StopCoroutine(string) end checkBlood. Shared state lives in fields of this
 * class (live heroes, spawned enemies, flags for which hero occupied a building) and in Global,
 * whose cancaozuo, iszhanting and daomiIsShow flags are switched at fixed points. The level ends
 * in levelOver once Global.enemy holds nothing but Swordsman, HammerThrower or Cavalry units; it
 * then slows time, zooms the camera and, guarded by Global.islevelOver, shows the Victor panel.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class Level1_1 :MonoBehaviour
{

  
    /// <summary>
    /// Set in the inspector and copied into Global.NowLevel in Awake.
    /// </summary>
    public string NowLevel;
    public int allConisCount;
    public int allCoins;
    /// <summary>
    /// Dialog prefab loaded in Start from Resources path UI/DHK; each dialog step instantiates a
    /// fresh copy and calls duihuakuang.init on it.
    /// </summary>
    private GameObject dhk;
    //相机
    public CameraScript cm;
    //3个角色
    public CharecterBaseScript Avery;
    /// <summary>
    /// Avery, Jessie and Aaron first hold the prefabs set in the inspector. Start replaces each
    /// with the component on a spawned instance, so every later step reads and changes the live
    /// heroes.
    /// </summary>
    public CharecterBaseScript Jessie;
    public CharecterBaseScript Aaron;

    public GameObject JessieTep; //借父亲角色菲达先保存原来数据
    /// <summary>
    /// Taken from the camera in Start; each scripted camera move also writes its target into
    /// tbpan.idealPos, with the fixed height 65.
    /// </summary>
    TBPan tbpan;//相机控制脚本

    //战士en1
    public GameObject en1;


    /// <summary>
    /// Spawned once per wave alongside several en1 copies; the lone first enemy in checkcamMove is
    /// an en1.
    /// </summary>
    public GameObject en2;//战士人

    public GameObject Temple; //神庙
    public GameObject Farm;//农田
    /// <summary>
    /// Holds the most recently spawned enemy. checkattacken1 reads it to see whether Avery has
    /// targeted the first enemy, and later spawns overwrite it.
    /// </summary>
    CharecterBaseScript tepcharcter; //临时角色
 

    #region 新手指引相关
    //指向第1步
    public GameObject shoushi1;

    //指向第2步
    public GameObject shoushi1_2;
    //指向第3步
    public GameObject shoushi1_3;

    //指向第5步
    public GameObject shoushi4;
    //指向第2段开始
    public GameObject shoushi2;

    //指向第7步
    public GameObject shoushi4_1;
    /// <summary>
    /// Shown by checkhealover while Aaron is below full HP after Avery has been healed.
    /// </summary>
    public GameObject shoushi4_2;

    public GameObject shoushi5;    //玩家移动到农田
    public GameObject shoushi6;//玩家移动到神庙
    public GameObject shoushi7;//随便找个玩家部队走到传送阵上
    public GameObject shoushi8;//点击传送阵 传送剑士过去

    public GameObject shoushi9;//派一个人 跟上剑士
   
    /// <summary>
    /// Shown in step26 until bds reports a rally point.
    /// </summary>
    public GameObject shoushi10;

    /// <summary>
    /// CheckYipian writes a world position into tovec3 before activating it.
    /// </summary>
    public Lv1_2shoushi2 shoushi11;
    #endregion
    /// <summary>
    /// Shown in step110 and hidden once Avery has any target.
    /// </summary>
    public GameObject shoushi911;
    /// <summary>
    /// Public, but step1 overwrites both references with GameObject.Find by name. Find only returns
    /// active objects, so both must be active in the scene when step1 runs. They stay off from
    /// step1 to step7 and again from step11 on.
    /// </summary>
    public GameObject Attackrange;
    public GameObject Detectrange;

    /// <summary>
    /// makebud activates element 0 and publishes the whole list to Global.RallyPoint, so the list
    /// needs at least one entry.
    /// </summary>
    public List<BoxCollider> RallyPoint;
   

    /// <summary>
    /// Switched on in cEn1 and off again in step1110.
    /// </summary>
    public GameObject tepzhangai;

    #region 声音
    public AudioClip appearSound;//出现点东西的声音
    #endregion

    /// <summary>
    /// The start position (-27.97, 65, -87.14) lies inside the bounds set next. Every setMaxPostion
    /// call in this class passes the corner with the smaller x and z first.
    /// </summary>
    void Awake()
    {
        // GameObject.Find needs the camera object to be active and named exactly MainCamera.
        cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
        //设置初始位置
        cm.transform.position = new Vector3(-27.96864f, 65, -87.13907f);
        cm.setMaxPostion(new Vector3(-33.16367f, 65, -95.89926f), new Vector3(-17.03647f, 65, -75.99779f));
        Global.NowLevel = NowLevel;
       
    }
    // Use this for initialization
    void Start()
    {




        //实例化3个角色
        GameObject tep = (GameObject)Object.Instantiate(Avery.gameObject, new Vector3(-29.31569f, 3.25f, -9.049356f), Quaternion.identity);
        // Instantiate returns the copy; reassigning the field drops the prefab reference, and the
        // heroes spawn at y 3.25 like the enemies.
        Avery = tep.GetComponent<CharecterBaseScript>();

        tep = (GameObject)Object.Instantiate(Jessie.gameObject, new Vector3(-34.70404f, 3.25f, -2.999218f), Quaternion.identity);
        Jessie = tep.GetComponent<CharecterBaseScript>();

        tep = (GameObject)Object.Instantiate(Aaron.gameObject, new Vector3(-31.81269f, 3.25f, -17.14283f), Quaternion.identity);
        Aaron = tep.GetComponent<CharecterBaseScript>();




        // Needs cm from Awake, which has already run by the time Start runs.
        tbpan = cm.GetComponent<TBPan>();

        dhk = (GameObject)Resources.Load("UI/DHK");//对话框

        // Both flags start false here; step1 sets cancaozuo to true after its 2 s wait, and step16
        // sets daomiIsShow to true.
        Global.daomiIsShow = false;
        Global.cancaozuo = false;
        // Step methods are called directly in a few places (step3, step5, step16); otherwise they
        // are reached only through name strings: this StartCoroutine, a duihuakuang.init argument,
        // or an iTween onComplete value. Renaming a step means changing the matching string.
        StartCoroutine("step1");//第1步

       
    }

    /// <summary>
    /// Waits 2 s, then looks up and hides the two range objects, enables control, and opens Avery's
    /// first dialog naming step2.
    /// </summary>
    IEnumerator step1()
    {
        yield return new WaitForSeconds(2.0f);;

     
        Attackrange = GameObject.Find("Attackrange");
        Detectrange = GameObject.Find("Detectrange");

        Attackrange.SetActive(false);
        Detectrange.SetActive(false);
        Global.cancaozuo = true;
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_1");
        temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step2",1);
       
    }
    /// <summary>
    /// Shows the first hint and starts the poll that waits for Avery to move.
    /// </summary>
    void step2()
    {
     
        shoushi1.SetActive(true);//浏览

        StartCoroutine("checkaveryrun1");



    }
    /// <summary>
    /// Polls every 0.2 s until Avery's currentStatus is Run, then hides the hint and calls step3
    /// after 1.5 s. Each miss starts a new copy and lets this one end, so one copy runs at a time.
    /// </summary>
    IEnumerator checkaveryrun1()
    {
    
        yield return new WaitForSeconds(0.2f);;
        if (Avery.currentStatus == CharecterStatusEnum.Run)
        {
          
            shoushi1.SetActive(false);//浏览
            yield return new WaitForSeconds(1.5f);;
            step3();
        }
        else
        {
            StartCoroutine("checkaveryrun1");
        }

    }
    //第3步Avery 1次
    void step3()
    {
       
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();

            ab.Add("level1_1_2");
            ab.Add("level1_1_3");

            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step4", 0);
    


    }
    //第4步Jessie 1次
    void step4()
    {

        shoushi1_2.SetActive(true);//浏览
        StartCoroutine("checkJessierun1");


    }
    /// <summary>
    /// Same poll as checkaveryrun1, but for Jessie. On success it shows the next hint and hands
    /// over to checkAaronrun1 instead of a dialog, so Jessie and then Aaron must move, in that
    /// order.
    /// </summary>
    IEnumerator checkJessierun1()
    {

        yield return new WaitForSeconds(0.2f);;
        if (Jessie.currentStatus == CharecterStatusEnum.Run)
        {

            shoushi1_2.SetActive(false);//浏览
            yield return new WaitForSeconds(1.5f);;
            shoushi1_3.SetActive(true);//浏览
            StartCoroutine("checkAaronrun1");

         }
        else
        {
            StartCoroutine("checkJessierun1");
        }

    }
    /// <summary>
    /// Last of the three move checks; once Aaron runs, it hides the hint and calls step5 after 1.5
    /// s.
    /// </summary>
    IEnumerator checkAaronrun1()
    {

        yield return new WaitForSeconds(0.2f);;
        if (Aaron.currentStatus == CharecterStatusEnum.Run)
        {

            shoushi1_3.SetActive(false);//浏览
            yield return new WaitForSeconds(1.5f);;

            step5();
        }
        else
        {
            StartCoroutine("checkAaronrun1");
        }

    }
    //第5步Aaron
    //全体 1次
    void step5()
    {
       
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();

            ab.Add("level1_1_4");

            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step6", 1);
     


    }
    //第6步 转向称重步移动
    //全体 1次
    void step6()
    {

       
           
            shoushi4.SetActive(true);//浏览
            // Widens the camera bounds before the pan hint. originCam records the position
            // checkcamMove compares against, so both must happen before the coroutine starts.
            cm.setMaxPostion(new Vector3(-27.96864f, 65, -99.53675f), new Vector3(-11.57195f, 65, -69.10133f));
        
            originCam = cm.transform.position;
            StartCoroutine("checkcamMove");
       


    }
    /// <summary>
    /// Written only in step6.
    /// </summary>
    private Vector3 originCam;
    private int jessieheal;
    /// <summary>
    /// Camera position saved in step9 so step10 can tween back to it.
    /// </summary>
    private Vector3 originCame;

    /// <summary>
    /// Only x and z are compared, and both are cast to int first. For example, -27.97 and -27.2
    /// both truncate to -27 and count as "not moved". Since y is fixed at 65, a pan has to cross a
    /// whole unit in x or z before the hint closes.
    /// </summary>
    IEnumerator checkcamMove()
    {


        if ((int)originCam.x == (int)cm.transform.position.x && (int)originCam.z == (int)cm.transform.position.z)
        {

            yield return new WaitForSeconds(0.5f);;
            StartCoroutine("checkcamMove");
        }
        else
        {

            yield return new WaitForSeconds(0.5f);;
            shoushi4.SetActive(false);
            yield return new WaitForSeconds(2.0f);;
            // The effect object comes from CFX_SpawnSystem's pool and is only moved; the enemy is
            // a new instance at the same point with Lv 1.
            GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(-3.863484f, 3.25f, 0.5141025f);
            NGUITools.PlaySound(appearSound);
            tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(-3.863484f, 3.25f, 0.5141025f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            tepcharcter.Lv = 1;



            yield return new WaitForSeconds(1.0f);;
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_5");
            // Avery's dialog leads to step7, where the fight against this enemy begins.
            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step7", 2);
        }


    }
    /// <summary>
    /// Ends as soon as Avery targets the enemy stored in tepcharcter or that enemy is gone. Unity's
    /// == null is also true for a destroyed object, so killing the enemy first still hides
    /// shoushi2.
    /// </summary>
    IEnumerator checkattacken1()
    {

        if (tepcharcter == null || Avery.targetGameobject == tepcharcter.gameObject)
        {
           shoushi2.SetActive(false);
        }
        else
        {
            yield return new WaitForSeconds(0.2f);;
            StartCoroutine("checkattacken1");
        }
    }

    /// <summary>
    /// Waits until no active object carries tag C, which here means the single enemy from
    /// checkcamMove is gone. It then sets Global.iszhanting, drops Avery to 50 HP and Aaron to 15
    /// HP, and after 1.5 s opens Jessie's dialog leading to step8.
    /// </summary>
    IEnumerator checkEn1()
    {
        if (GameObject.FindGameObjectsWithTag("C").Length > 0)
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkEn1");
        }
        else
        {
            Global.iszhanting = true;
            Avery.HPValue = 50;
            Avery.behit(0, null, null, Resist.Physical);
            Aaron.HPValue = 15;
            Aaron.behit(0, null, null, Resist.Physical);
            yield return new WaitForSeconds(1.5f);;
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_6");
            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step8", 0);
        }
    }


    //第7步
    //进入战斗
    //全体 1次
    void step7()
    {
    
      
        shoushi2.SetActive(true);//浏览
     
        // The two coroutines run side by side: checkattacken1 only handles the hint, and checkEn1
        // decides when the level moves on.
        StartCoroutine("checkattacken1");
        StartCoroutine("checkEn1");
         // The range objects turned off in step1 come back for the first fight.
         Attackrange.SetActive(true);
        Detectrange.SetActive(true);
       
    }
    //全体 1次
    void step8()
    {
        
       
        shoushi4_1.SetActive(true);
        StartCoroutine("checkJessieheal");
      


    }


    /// <summary>
    /// Waits in 0.3 s steps for Jessie's target to be Avery, then clears Global.iszhanting, which
    /// checkEn1 set, and starts checkhealover.
    /// </summary>
    IEnumerator checkJessieheal()
    {

        if (Jessie.targetGameobject != Avery.gameObject)
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkJessieheal");
        }
        else
        {
            Global.iszhanting = false;
            shoushi4_1.SetActive(false);
            StartCoroutine("checkhealover");
        }


    }

    /// <summary>
    /// A two-level wait. First Avery must be back at HPValueBase. Then, every 0.3 s, shoushi4_2 is
    /// shown while Aaron is below HPValueBase and hidden when Jessie's attackObject is Aaron. Once
    /// Aaron also reaches HPValueBase, Aaron's dialog opens and leads to step9.
    /// </summary>
    IEnumerator checkhealover()
    {
        if (Avery.HPValue == Avery.HPValueBase)
        {
            if (Aaron.HPValue != Aaron.HPValueBase)
            {
                shoushi4_2.SetActive(true);
                if (Jessie.attackObject == Aaron.gameObject)
                {
                    shoushi4_2.SetActive(false);
                }
                yield return new WaitForSeconds(0.3f);;
                StartCoroutine("checkhealover");
            }
            else
            {
                shoushi4_2.SetActive(false);

                duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
                ArrayList ab = new ArrayList();
                ab.Add("level1_1_7");
                temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step9", 0);
               
            }
        }
        else
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkhealover");
        }


    }

    /// <summary>
    /// Saves the camera position into originCame before the tween so that step10 can return there.
    /// The tween's onComplete calls step2done, which spawns the first wave.
    /// </summary>
    void step9()
    {
        Global.cancaozuo = false;
        originCame = cm.transform.position;
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 13.96437f, "z", -73.9005f,
                                                       "time", 1f,
                                              "EaseType", "easeInOutQuad",
                                            "onComplete", "step2done",
                                     "onCompleteTarget", this.gameObject));

        // Same x and z as the tween target, with the fixed height 65.
        tbpan.idealPos = new Vector3(13.96437f, 65, -73.9005f);
        // The bounds grow to x 21.33 so that the new target x of 13.96 lies inside them.
        cm.setMaxPostion(new Vector3(-27.96864f, 65, -97.11666f), new Vector3(21.33382f, 65, -70.20872f));

    }

    void step2done()
    {
        StartCoroutine("cEn1");
    }
    /// <summary>
    /// 第一批敌人
    /// </summary>
    /// <returns></returns>
    IEnumerator cEn1()
    {
        // Four enemies appear 0.2 s apart: three from en1 and the last from en2. The AI component
        // of each goes into tepcharcter1, 2, 3 and 5 so that step10 can send them to attack once
        // the dialog ends.
        GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(8.476386f, 3.25f, 10.43827f);
        NGUITools.PlaySound(appearSound);
        tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(8.476386f, 3.25f, 10.43827f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tepcharcter1 = tepcharcter.GetComponent<AI>();
        tepcharcter.Lv = 1;
        yield return new WaitForSeconds(0.2f);;
        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(15.02143f, 3.25f, 2.754201f);
        NGUITools.PlaySound(appearSound);
        tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(15.02143f, 3.25f, 2.754201f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tepcharcter2 = tepcharcter.GetComponent<AI>();
        tepcharcter.Lv = 1;

        yield return new WaitForSeconds(0.2f);;
        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(8.574752f, 3.25f, 0.5349932f);
        NGUITools.PlaySound(appearSound);
        tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(8.574752f, 3.25f, 0.5349932f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tepcharcter3 = tepcharcter.GetComponent<AI>();
        tepcharcter.Lv = 1;
     
        yield return new WaitForSeconds(0.2f);;

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(18.01417f, 3.25f, 10.52489f);
        NGUITools.PlaySound(appearSound);
        tepcharcter = ((GameObject)Object.Instantiate(en2, new Vector3(18.01417f, 3.25f, 10.52489f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        tepcharcter5 = tepcharcter.GetComponent<AI>();
        tepcharcter.Lv = 1;
      

   
        yield return new WaitForSeconds(0.4f);;
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_8");
        // Enabled before the dialog opens; step1110 turns it off.
        tepzhangai.SetActive(true);
        temdhk.init(CharecterEnum.EN2, ab, string.Empty, this.gameObject, "step10", 0);
       
    }
    /// <summary>
    /// Set in cEn1. step10 skips any that compare equal to null, which includes destroyed objects.
    /// </summary>
    private AI tepcharcter1;
    private AI tepcharcter2;
    private AI tepcharcter3;
    private AI tepcharcter5;

    /// <summary>
    /// Returns the camera to originCame, releases the first wave through GoAttack(true), and starts
    /// two loops: checkBlood, which keeps the heroes above set HP values, and checkEn, which waits
    /// for the wave to end.
    /// </summary>
    void step10()
    {
        Global.cancaozuo = false;
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", originCame.x, "z", originCame.z,
                                                       "time", 1f,
                                              "EaseType", "easeInOutQuad",
                                     "onCompleteTarget", this.gameObject));

        tbpan.idealPos = originCame;

        //四个太监出去干活
        if (tepcharcter1 != null)
        {
            tepcharcter1.GoAttack(true);
        }
        if (tepcharcter2 != null)
        {
            tepcharcter2.GoAttack(true);
        }
        if (tepcharcter3 != null)
        {
            tepcharcter3.GoAttack(true);
        }
        if (tepcharcter5 != null)
        {
            tepcharcter5.GoAttack(true);
        }

        //检测1血人
        StartCoroutine("checkBlood");

      
            StartCoroutine("checkEn");
      
         Global.cancaozuo = true;
    }
    /// <summary>
    /// Every 0.01 s raises Avery to at least 30 HP, Aaron to 25 and Jessie to 22, and puts all
    /// three on layer 10. For example, Aaron at 12 HP is set back to 25 on the next pass. It
    /// restarts itself until step191done stops it by name, which works because it is started
    /// through StartCoroutine(string).
    /// </summary>
    IEnumerator checkBlood()
    {
        if (Avery.HPValue < 30)
        {
            Avery.HPValue = 30 ;
        }
        if (Aaron.HPValue < 25)
        {
            Aaron.HPValue = 25;
        }
        if (Jessie.HPValue < 22)
        {
            Jessie.HPValue = 22;
        }
    
        //不允许攻击
        Avery.gameObject.layer = 10;
        Aaron.gameObject.layer = 10;
        Jessie.gameObject.layer = 10;
        yield return new WaitForSeconds(0.01f);;
        StartCoroutine("checkBlood");
    }

    /// <summary>
    /// Once the first wave is gone, moves the camera bounds and view to the next area and waits 1
    /// s. It then spawns four en1 and one en2; only the first spawn plays the sound. Avery is sent
    /// toward (8.64, 3.23, 8.22), and Jessie and Aaron are told to follow Avery.
    /// </summary>
    IEnumerator checkEn()
    {
        if (GameObject.FindGameObjectsWithTag("C").Length > 0)
        {
            yield return new WaitForSeconds(0.5f);;
            StartCoroutine("checkEn");
        }
        else
        {
            Global.cancaozuo = false;
            cm.setMaxPostion(new Vector3(-3.366943f, 65, -88.18704f), new Vector3(34.54723f, 65, -38.53889f));
            iTween.MoveTo(cm.gameObject, iTween.Hash("x", 24.45692f, "z", -48.04601f,
                                                       "time", 1f,
                                              "EaseType", "easeInOutQuad",
                                            "onComplete", "step10done",
                                     "onCompleteTarget", this.gameObject));

            tbpan.idealPos = new Vector3(24.45692f, 65, -48.04601f);

            // Same length as the 1 s tween above, so the enemies appear once the camera has
            // arrived.
            yield return new WaitForSeconds(1f);;

            GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(19.30195f, 3.25f, 19.82154f);
            NGUITools.PlaySound(appearSound);
            tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(19.30195f, 3.25f, 19.82154f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            tepcharcter.Lv = 1;

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(20.93679f, 3.25f, 27.71223f);
            tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(20.93679f, 3.25f, 27.71223f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            tepcharcter.Lv = 1;

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(24.99357f, 3.25f, 34.30758f);
            tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(24.99357f, 3.25f, 34.30758f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            tepcharcter.Lv = 1;

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(26.42807f, 3.25f, 27.86729f);
            tepcharcter = ((GameObject)Object.Instantiate(en1, new Vector3(26.42807f, 3.25f, 27.86729f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            tepcharcter.Lv = 1;

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(23.434f, 3.25f, 22.3126f);
            tepcharcter = ((GameObject)Object.Instantiate(en2, new Vector3(23.434f, 3.25f, 22.3126f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
            tepcharcter.Lv = 1;



            Avery.runto(new Vector3(8.642046f, 3.23f, 8.220862f), 0, false);

            Jessie.follow(Avery.gameObject, true);
            Aaron.follow(Avery.gameObject, false);

        }

    }
  
    /// <summary>
    /// Reached from checkEn's camera tween; EN2's dialog leads to step11.
    /// </summary>
    void step10done() {
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_9");
        temdhk.init(CharecterEnum.EN2, ab, string.Empty, this.gameObject, "step11", 0);
      
    
    }


    //第11步
    void step11()
    {
        // Pans back to (5.02, -67.77) and hides the range objects again; step11777done then
        // re-enables control and opens Avery's dialog leading to step110.
        Global.cancaozuo = false;
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 5.024275f, "z", -67.76736f,
                                                       "time", 1f,
                                              "EaseType", "easeInOutQuad",
                                            "onComplete", "step11777done",
                                     "onCompleteTarget", this.gameObject));

        tbpan.idealPos = new Vector3(5.024275f, 65, -67.76736f);
        Attackrange.SetActive(false);
        Detectrange.SetActive(false);

       
    }

    void step11777done()
    {
        Global.cancaozuo = true;
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_91");
        temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step110", 0);

    }
    //全体 1次
    void step110()
    {

       
        // checkEn2 waits for the group spawned in checkEn to be cleared; checkshoushi911 only
        // handles the hint.
        StartCoroutine("checkEn2");
        StartCoroutine("checkshoushi911");
        shoushi911.SetActive(true);



    }
    /// <summary>
    /// Hides shoushi911 once Avery has any target at all, not one particular enemy.
    /// </summary>
    IEnumerator checkshoushi911()
    {
        if (Avery.targetGameobject != null)
        {
          
              shoushi911.SetActive(false);
        }
        else
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkshoushi911");
        }
    }


    /// <summary>
    /// When no C-tagged object is left, Avery's dialog leads to step1110.
    /// </summary>
    IEnumerator checkEn2()
    {
        if (GameObject.FindGameObjectsWithTag("C").Length > 0)
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkEn2");
        }
        else
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_92");

            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step1110", 1);
        }



    }
    //第11.1步 移动到下个位置
    void step1110()
    {
        

        // Only this step turns it off again after cEn1.
        tepzhangai.SetActive(false);

        Global.cancaozuo = false;
        // New bounds for the farm area; the target (46.36, -33.02) lies inside them.
        cm.setMaxPostion(new Vector3(32.30071f, 65, -38.79959f), new Vector3(59.26308f, 65, -22.76889f));
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 46.35519f, "z", -33.01802f,
                                                      "time", 1f,
                                             "EaseType", "easeInOutQuad",
                                           "onComplete", "step11done",
                                    "onCompleteTarget", this.gameObject));

        tbpan.idealPos = new Vector3(46.35519f, 65, -33.01802f);


        // The farm and its effect share the point (45.34, 0, 50.50); buildings sit at y 0 while
        // units use about 3.23 to 3.25.
        GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        boom.transform.position = new  Vector3(45.33664f, 0, 50.49896f);
        NGUITools.PlaySound(appearSound);
        GameObject tepenmyG = (GameObject)Object.Instantiate(Farm, new Vector3(45.33664f, 0, 50.49896f), Quaternion.identity);


        // Jessie and Aaron were told to follow Avery in checkEn; their targets are cleared here
        // before each hero is sent to its own point near the farm.
        Jessie.targetGameobject = null;
        Aaron.targetGameobject = null;
        Avery.runto(new Vector3(44.25116f, 3.23f, 41.28538f), 0, false);
        Jessie.runto(new Vector3(39.34739f, 3.23f, 42.70907f), 0, false);
        Aaron.runto(new Vector3(40.36813f, 3.23f, 47.80722f), 0, false);

       
    }


  
    /// <summary>
    /// Two dialogs in a row, Jessie's and then Aaron's in step12, lead to step13 and the occupy
    /// hint.
    /// </summary>
    void step11done()
    {
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_10");

        temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step12", 0);
    
    }
    //第12步Aaron
    //全体 1次
    void step12()
    {

        

        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_11");

        temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step13", 0);
      


    }


    /// <summary>
    /// 第13部 进入田内
    /// </summary>
    void step13()
    {
     
        // The hint stays up until checkopyy sees a hero target the farm.
        shoushi5.SetActive(true);
        StartCoroutine("checkopyy");



    }

    /// <summary>
    /// Record which hero occupied a building: isavery for Avery, isjessie for Jessie, both false
    /// for Aaron. checkopyy sets them, and step14, step16 and step17_1 choose speakers from them;
    /// checkUnopyy1 resets them and sets them again for step19.
    /// </summary>
    private bool isavery;
    private bool isjessie;

    /// <summary>
    /// Each 0.5 s pass hides shoushi5 if any hero targets an object named exactly farm. It then
    /// checks Occupy in the order Avery, Aaron, Jessie; the first match waits 2 s and opens the
    /// level1_1_12 dialog with that hero, leading to step14. For example, if Aaron and Jessie both
    /// occupy, Aaron is taken and neither flag is set.
    /// </summary>
    IEnumerator checkopyy()
    {
        if (Avery.targetGameobject != null && Avery.targetGameobject.name == "farm")
        {

            shoushi5.SetActive(false);
        }

        if (Aaron.targetGameobject != null && Aaron.targetGameobject.name == "farm")
        {
            shoushi5.SetActive(false);
        }

        if (Jessie.targetGameobject != null && Jessie.targetGameobject.name == "farm")
        {
            shoushi5.SetActive(false);
        }




        if (Avery.currentStatus == CharecterStatusEnum.Occupy)
        {
            yield return new WaitForSeconds(2.0f);
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_12");
            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step14", 0);
            isavery = true;

        }
        else if (Aaron.currentStatus == CharecterStatusEnum.Occupy)
        {
            yield return new WaitForSeconds(2.0f);
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_12");
            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step14", 0);
        }
        else if (Jessie.currentStatus == CharecterStatusEnum.Occupy)
        {
            yield return new WaitForSeconds(2.0f);
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_12");
            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step14", 0);
            isjessie = true;

        }
        else
        {
            yield return new WaitForSeconds(0.5f);;
            StartCoroutine("checkopyy");
        }
    }

    /// <summary>
    /// Chooses who speaks level1_1_13 from the flags: Jessie after Avery occupied, Aaron after
    /// Jessie, and Jessie again after Aaron, when both flags are false.
    /// </summary>
    void step14()
    {
        if (isavery)
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_13");
            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step15", 0);
        }
        else if (isjessie)
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_13");
            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step15", 0);
        }

        else
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_13");
            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step15", 0);
        }



    }
    /// <summary>
    /// 第15部 指挥快速离开
    /// </summary>
    void step15()
    {

        // No dialog here; checkUnopyy calls step16 itself.
        StartCoroutine("checkUnopyy");



    }
    /// <summary>
    /// Waits in 0.5 s steps until none of the three heroes is in Occupy, then calls step16 directly
    /// rather than through a dialog.
    /// </summary>
    IEnumerator checkUnopyy()
    {


        if (Avery.currentStatus == CharecterStatusEnum.Occupy)
        {
            yield return new WaitForSeconds(0.5f);;
            StartCoroutine("checkUnopyy");
        }
        else if (Aaron.currentStatus == CharecterStatusEnum.Occupy)
        {
            yield return new WaitForSeconds(0.5f);;
            StartCoroutine("checkUnopyy");
        }
        else if (Jessie.currentStatus == CharecterStatusEnum.Occupy)
        {
            yield return new WaitForSeconds(0.5f);;
            StartCoroutine("checkUnopyy");
        }
        else
        {
            step16();
        }
    }
    /// <summary>
    /// 第16部 对1000个人饿的解释
    /// </summary>
    void step16()
    {
        // daomiIsShow, false since Start, becomes true here. The speaker of level1_1_14 is the
        // hero that occupied, with Aaron in the else branch. The camera tween has no onComplete,
        // so step17 comes from the dialog.
        Global.daomiIsShow = true;
        if (isavery)
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_14");

            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step17", 1);
        }
        else if (isjessie)
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_14");

            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step17", 1);
        }
        else
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_14");

            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step17", 1);
        }
        Global.cancaozuo = false;
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 46.98671f, "z", -31.60705f,
                                                       "time", 1f,
                                              "EaseType", "easeInOutQuad",
                                            
                                     "onCompleteTarget", this.gameObject));

        tbpan.idealPos = new Vector3(46.98671f, 65, -31.60705f);
    }
    /// <summary>
    /// 第17部 镜头摇动 变为神庙
    /// </summary>
    void step17()
    {

        // Creates the temple and keeps its bulidScript in bds, which CheckPoint reads much later;
        // the temple made in makebud does not replace it.
        GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        boom.transform.position = new  Vector3(50.47193f, 0.0001239777f, 44.99379f);
        NGUITools.PlaySound(appearSound);
        GameObject tepenmyG = (GameObject)Object.Instantiate(Temple, new Vector3(53.00851f, 0.0001239777f, 44.99379f), Quaternion.identity);
        bds = tepenmyG.GetComponent<bulidScript>();
        bds.playtempleSd();
        StartCoroutine("step17_1");
    }
    //创建神庙后 对话
    IEnumerator step17_1()
    {
        // After 1.5 s, opens level1_1_15 and level1_1_16 with the same speaker choice as step14,
        // leading to step18.
        yield return new WaitForSeconds(1.5f);;

        //则第18步
        if (isavery)
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_15");
            ab.Add("level1_1_16");
            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step18", 0);
        }
        else if (isjessie)
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_15");
            ab.Add("level1_1_16");
            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step18", 0);
        }
        else
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_15");
            ab.Add("level1_1_16");
            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step18", 0);
        }


    }
   
    /// <summary>
    /// 第18部
    /// </summary>
    void step18()
    {
        
        // Hint and poll for sending a hero to the object named teleport1.
        shoushi6.SetActive(true);
        StartCoroutine("checkgoTempel");
    }

    /// <summary>
    /// Polls every 0.5 s until any hero targets an object named teleport1, checked in the order
    /// Avery, Aaron, Jessie; it then hides shoushi6 and starts checkUnopyy1.
    /// </summary>
    IEnumerator checkgoTempel()
    {
       
        if (Avery.targetGameobject != null && Avery.targetGameobject.name == "teleport1")
        {

            shoushi6.SetActive(false);
            StartCoroutine("checkUnopyy1");
        }
        else if (Aaron.targetGameobject != null && Aaron.targetGameobject.name == "teleport1")
        {

            shoushi6.SetActive(false);
            StartCoroutine("checkUnopyy1");
        }
        else if (Jessie.targetGameobject != null && Jessie.targetGameobject.name == "teleport1")
        {

            shoushi6.SetActive(false);
            StartCoroutine("checkUnopyy1");
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("checkgoTempel");
        }
    }


    /// <summary>
    /// Clears both flags first so the choice made in checkopyy does not carry over. It then picks
    /// the first hero in Occupy (Avery, Aaron, Jessie) and, after 1 s, opens level1_1_17 with that
    /// hero, leading to step19. As in checkopyy, Aaron leaves both flags false.
    /// </summary>
    IEnumerator checkUnopyy1()
    {
        isavery = false;
        isjessie = false;
        if (Avery.currentStatus == CharecterStatusEnum.Occupy)
        {
                 isavery = true;
            yield return new WaitForSeconds(1f);
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_17");

            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step19", 1);

        }
        else if (Aaron.currentStatus == CharecterStatusEnum.Occupy)
        {

            yield return new WaitForSeconds(1f);
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_17");

            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step19", 1);
       
        }
        else if (Jessie.currentStatus == CharecterStatusEnum.Occupy)
        {
            isjessie = true;
            yield return new WaitForSeconds(1f);
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_17");

            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step19", 1);
           
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("checkUnopyy1");
        }
    }

    /// <summary>
    /// Same speaker mapping as step14, applied to level1_1_18_0_1; the dialog leads to step19_1.
    /// </summary>
    void step19()
    {

        if (isavery)
        {
         
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_18_0_1");

            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step19_1", 1);
        }
        else if (isjessie)
        {
           
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_18_0_1");

            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step19_1", 1);
        }
        else
        {
           
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_18_0_1");

            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step19_1", 1);
        }
       


    }
    
    void step19_1()
    {
      
        StartCoroutine("checkteleportdone");
    }

    /// <summary>
    /// Once no hero is in Occupy, shows shoushi7 and starts checkteleport and checkteleportClose
    /// together. The two share tepui: checkteleport sets it and checkteleportClose waits on it.
    /// </summary>
    IEnumerator checkteleportdone()
    {
        if (Avery.currentStatus != CharecterStatusEnum.Occupy && Aaron.currentStatus != CharecterStatusEnum.Occupy && Jessie.currentStatus != CharecterStatusEnum.Occupy)
        {
            shoushi7.SetActive(true);
            StartCoroutine("checkteleport");
            StartCoroutine("checkteleportClose");

        }
        else
        {
            yield return new WaitForSeconds(0.5f); ;
            StartCoroutine("checkteleportdone");
        }
    }

    bulidScript bds;
    private TempleUI tepui;
    private GameObject tempui;

    /// <summary>
    /// Every 0.5 s looks for an active object named TempleUI and caches its TempleUI component in
    /// tepui. While that UI exists and no object named Swordsman is found, it swaps shoushi7 for
    /// shoushi8 and keeps polling. When a Swordsman object exists while the UI is open, it ends
    /// without restarting.
    /// </summary>
    IEnumerator checkteleport()
    {

        tempui = GameObject.Find("TempleUI");
        if (tempui != null)
        {
            tepui = tempui.GetComponent<TempleUI>();

            if (GameObject.Find("Swordsman") == null)
            {
                shoushi7.SetActive(false);
                shoushi8.SetActive(true);

                yield return new WaitForSeconds(0.5f);
                StartCoroutine("checkteleport");
            }
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("checkteleport");
        }
    }

    /// <summary>
    /// Waits until tepui exists and its toclose flag is true. It then clears isdongjie on A1 to A3
    /// and pans to (58.14, -56.76) over 1.2 s, waiting the same 1.2 s. Next it spawns seven en1 and
    /// one en2 into enno1 to enno8, which step20 and checkAveryDeath address one by one, and starts
    /// checkEn2Live last.
    /// </summary>
    IEnumerator checkteleportClose()
    {
        if (tepui != null && tepui.toclose == true)
        {
            shoushi8.SetActive(false);

            tepui.A1.isdongjie = false;
            tepui.A2.isdongjie = false;
            tepui.A3.isdongjie = false;

            Global.cancaozuo = false;
            cm.setMaxPostion(new Vector3(38.25708f, 65, -77.07086f), new Vector3(59.26308f, 65, -30.87195f));
            iTween.MoveTo(cm.gameObject, iTween.Hash("x", 58.14433f, "z", -56.75965f,
                                                           "time", 1.2f,
                                                  "EaseType", "easeInOutQuad",
                                                "onComplete", "step19done",
                                         "onCompleteTarget", this.gameObject));

            tbpan.idealPos = new Vector3(58.14433f, 65, -56.75965f);


            yield return new WaitForSeconds(1.2f);



            GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(62.53365f, 3.25f, 27.9383f);
            NGUITools.PlaySound(appearSound);
            enno1 = ( (GameObject)Object.Instantiate(en1, new Vector3(62.53365f, 3.25f, 27.9383f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(66.54209f, 3.25f, 18.4f);
            enno2 = ((GameObject)Object.Instantiate(en1, new Vector3(66.54209f, 3.25f, 18.4f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(71.6884f, 3.25f, 20.3f);
            enno3 = ((GameObject)Object.Instantiate(en1, new Vector3(71.6884f, 3.25f, 20.3f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(66.21088f, 3.25f, 23.9f);
            enno4 = ((GameObject)Object.Instantiate(en1, new Vector3(66.21088f, 3.25f, 23.9f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(56.78024f, 3.25f, 22.5f);
            enno5 = ((GameObject)Object.Instantiate(en1, new Vector3(56.78024f, 3.25f, 22.5f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(61.77658f, 3.25f, 21.1f);
            enno6 = ((GameObject)Object.Instantiate(en1, new Vector3(61.77658f, 3.25f, 21.1f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(65.77658f, 3.25f, 15.1f);
            enno7 = ((GameObject)Object.Instantiate(en1, new Vector3(65.77658f, 3.25f, 15.1f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
            boom.transform.position = new Vector3(64.77658f, 3.25f, 13.1f);
            enno8 = ((GameObject)Object.Instantiate(en2, new Vector3(64.77658f, 3.25f, 13.1f), Quaternion.identity)).GetComponent<CharecterBaseScript>();

            StartCoroutine("checkEn2Live");

        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("checkteleportClose");
        }
    }

    /// <summary>
    /// Reached from checkteleportClose's camera tween; EN2's two-line dialog leads to step20.
    /// </summary>
    void step19done()
    {
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_18");
        ab.Add("level1_1_18_1");
        temdhk.init(CharecterEnum.EN2, ab, string.Empty, this.gameObject, "step20", 0);
    }

    /// <summary>
    /// Second-wave enemies set in checkteleportClose. makebud later reuses enno1 as a scratch
    /// reference for each unit it spawns, so afterwards enno1 holds the last en2 spawned there.
    /// </summary>
    private CharecterBaseScript enno1;
    private CharecterBaseScript enno2;
    private CharecterBaseScript enno3;
    private CharecterBaseScript enno4;
    private CharecterBaseScript enno5;
    private CharecterBaseScript enno6;
    private CharecterBaseScript enno7;
    private CharecterBaseScript enno8;
    private CharecterBaseScript en2no1;

    /// <summary>
    /// Points all eight enemies at Aaron with AttackBack off, refills Aaron to HPValueBase, and
    /// starts checkAveryDeath, which watches Aaron's HP. enno1 to enno8 must already be set, so
    /// this step must come after checkteleportClose.
    /// </summary>
    void step20()
    {
        //噢，敌人放出来了！
        enno1.targetGameobject = null;
        enno1.attack(Aaron.gameObject);
        enno1.AttackBack = false;

        enno2.targetGameobject = null;
        enno2.attack(Aaron.gameObject);
        enno2.AttackBack = false;

        enno3.targetGameobject = null;
        enno3.attack(Aaron.gameObject);
        enno3.AttackBack = false;

        enno4.targetGameobject = null;
        enno4.attack(Aaron.gameObject);
        enno4.AttackBack = false;

        enno5.targetGameobject = null;
        enno5.attack(Aaron.gameObject);
        enno5.AttackBack = false;

        enno6.targetGameobject = null;
        enno6.attack(Aaron.gameObject);
        enno6.AttackBack = false;

        enno7.targetGameobject = null;
        enno7.attack(Aaron.gameObject);
        enno7.AttackBack = false;

        enno8.targetGameobject = null;
        enno8.attack(Aaron.gameObject);
        enno8.AttackBack = false;

        StartCoroutine("checkAveryDeath");
        Aaron.HPValue = Aaron.HPValueBase;
        Global.cancaozuo = false;
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 46.98671f, "z", -29.87195f,
                                                         "time", 1f,
                                                "EaseType", "easeInOutQuad",
                                              "onComplete", "step191done",
                                       "onCompleteTarget", this.gameObject));

        tbpan.idealPos = new Vector3(46.98671f, 65, -29.87195f);
    }

    /// <summary>
    /// Swaps protection loops. checkBlood stops, so Aaron is no longer held at 25 HP, and
    /// checkJessieAaronBlood keeps only Avery and Jessie at 25 or more.
    /// </summary>
    void step191done()
    {



        StopCoroutine("checkBlood");

        StartCoroutine("checkJessieAaronBlood");
        Global.cancaozuo = true;


    }

    /// <summary>
    /// 危及Avery主控制角色--先停留在1滴血
    /// </summary>
    /// <returns></returns>
    IEnumerator checkJessieAaronBlood()
    {
        // Every 0.01 s, Avery or Jessie below 25 is raised to 25 and isdeathed is cleared. Aaron
        // is not touched, which lets checkAveryDeath see him fall to 25.
        if (Avery.HPValue < 25)
        {
            Avery.HPValue = 25;
            Avery.isdeathed = false;
        }

        if (Jessie.HPValue < 25)
        {
            Jessie.HPValue = 25;
            Jessie.isdeathed = false;
        }

        //不允许攻击
        Avery.gameObject.layer = 10;
        Jessie.gameObject.layer = 10;
        yield return new WaitForSeconds(0.01f);;
        StartCoroutine("checkJessieAaronBlood");
    }

    /// <summary>
    /// 保持第二批敌几个不死  。因为后面要调用
    /// </summary>
    /// <returns></returns>
    IEnumerator checkEn2Live()
    {
        // Every 0.02 s raises enno1 to enno6 to 25 HP whenever they are at or below it; enno7 and
        // enno8 are not covered. checkAveryDeath stops this loop by name.
        if (enno1.HPValue <= 25)
        {
            enno1.HPValue = 25;

        }

        if (enno2.HPValue <= 25)
        {
            enno2.HPValue = 25;

        }
        if (enno3.HPValue <= 25)
        {
            enno3.HPValue = 25;

        }
        if (enno4.HPValue <= 25)
        {
            enno4.HPValue = 25;

        }
        if (enno5.HPValue <= 25)
        {
            enno5.HPValue = 25;

        }
        if (enno6.HPValue <= 25)
        {
            enno6.HPValue = 25;

        }



        yield return new WaitForSeconds(0.02f);;
        StartCoroutine("checkEn2Live");

    }

    /// <summary>
    /// Polls every 0.05 s until Aaron's HP is 25 or less. Aaron then takes a 9999 hit and the enno
    /// floor stops. After 2 s, Aaron's level1_1_19 dialog opens, and each enemy reference that is
    /// not null gets GoAttack(true).
    /// </summary>
    IEnumerator checkAveryDeath()
    {
        if (Aaron.HPValue <= 25)
        {
            Aaron.behit(9999, null, null, Resist.Physical);
            StopCoroutine("checkEn2Live");
            yield return new WaitForSeconds(2.0f);;
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_19");
            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step21", 0);



            if (enno1 != null)
            {
                AI ttt1 = enno1.GetComponent<AI>();
            
                ttt1.GoAttack(true);
            }
            if (enno2 != null)
            {
                AI ttt1 = enno2.GetComponent<AI>();
              
                ttt1.GoAttack(true);
            }
            if (enno3 != null)
            {
                AI ttt1 = enno3.GetComponent<AI>();
               
                ttt1.GoAttack(true);
            }
            if (enno4 != null)
            {
                AI ttt1 = enno4.GetComponent<AI>();
           
                ttt1.GoAttack(true);
            }
            if (enno5 != null)
            {
                AI ttt1 = enno5.GetComponent<AI>();
              
                ttt1.GoAttack(true);
            }
            if (enno6 != null)
            {
                AI ttt1 = enno6.GetComponent<AI>();
               
                ttt1.GoAttack(true);
            }
            if (enno7 != null)
            {
                AI ttt1 = enno7.GetComponent<AI>();
               
                ttt1.GoAttack(true);
            }
            if (enno8 != null)
            {
                AI ttt1 = enno8.GetComponent<AI>();
               
                ttt1.GoAttack(true);
            }
            if (en2no1 != null)
            {
                AI ttt1 = en2no1.GetComponent<AI>();
               
                ttt1.GoAttack(true);
            }
        }
        else
        {
            yield return new WaitForSeconds(0.05f);;
            StartCoroutine("checkAveryDeath");
        }

    }

    /// <summary>
    /// Avery's reply leads to step21_1, which starts the wait for the remaining enemies to be
    /// cleared.
    /// </summary>
    void step21()
    {
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_19_1");
        temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step21_1", 0);

    }


    void step21_1()
    {

        StartCoroutine("checkEnAllDeath");
    }

    /// <summary>
    /// Waits until no object tagged C is active, then 1 s more. If Aaron is at 0 HP or below, his
    /// dialog leads to step22, and every CharecterBaseScript of type Swordsman, Cavalry or
    /// HammerThrower found by FindObjectsOfType is sent to (58.65, 4, 39.92). Otherwise it goes
    /// straight to checkAveryAssited.
    /// </summary>
    IEnumerator checkEnAllDeath()
    {
        if (GameObject.FindGameObjectsWithTag("C").Length > 0)
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkEnAllDeath");
        }
        else
        {
            yield return new WaitForSeconds(1.0f);;
            if (Aaron.HPValue <= 0)
            {
                duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
                ArrayList ab = new ArrayList();
                ab.Add("level1_1_20");
                temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step22", 1);

                //只要剩下3个兵

                CharecterBaseScript[] ddd = (CharecterBaseScript[])FindObjectsOfType(typeof(CharecterBaseScript));
                foreach (CharecterBaseScript ttt in ddd)
                {
                    if (ttt.Chartcer == CharecterEnum.Swordsman || ttt.Chartcer == CharecterEnum.Cavalry || ttt.Chartcer == CharecterEnum.HammerThrower)
                    {
                        ttt.targetGameobject = null;
                        ttt.runto(new Vector3(58.64762f, 4.0f, 39.92269f), 0f, false);
                    }
                }
            }
            else
            {
                StartCoroutine("checkAveryAssited");

            }




        }

    }
    /// <summary>
    /// Aaron's HP is tested again after the dialog; above 0, the flow skips to checkAveryAssited
    /// instead of Avery's dialog.
    /// </summary>
    void step22()
    {
        if (Aaron.HPValue <= 0)
        {
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_21");
            temdhk.init(CharecterEnum.Avery, ab, string.Empty, this.gameObject, "step23", 0);
        }
        else
        {
            StartCoroutine("checkAveryAssited");
        }



    }

    /// <summary>
    /// Same check again: at 0 HP or below, shoushi9 and checkgoassit are shown; otherwise the flow
    /// goes to checkAveryAssited.
    /// </summary>
    void step23()
    {
        if (Aaron.HPValue <= 0)
        {
            shoushi9.SetActive(true);

            StartCoroutine("checkgoassit");
        }
        else
        {
            StartCoroutine("checkAveryAssited");
        }


    }
    /// <summary>
    /// Any hero in Occupy hides shoushi9 and hands over to checkAveryAssited.
    /// </summary>
    IEnumerator checkgoassit()
    {
        if (Jessie.currentStatus == CharecterStatusEnum.Occupy || Aaron.currentStatus == CharecterStatusEnum.Occupy || Avery.currentStatus == CharecterStatusEnum.Occupy)
        {
         
            shoushi9.SetActive(false);
            StartCoroutine("checkAveryAssited");
        }
        else
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkgoassit");
        }
    }
    /// <summary>
    /// Polls every 0.3 s until Aaron's HP is above 0, then after 1 s opens level1_1_22, leading to
    /// step24.
    /// </summary>
    IEnumerator checkAveryAssited()
    {

        if (Aaron.HPValue > 0)
        {
            yield return new WaitForSeconds(1.0f);;
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_22");
            temdhk.init(CharecterEnum.Aaron, ab, string.Empty, this.gameObject, "step24", 1);
        }
        else
        {
            yield return new WaitForSeconds(0.3f);;
            StartCoroutine("checkAveryAssited");
        }

    }

    /// <summary>
    /// Pans to (58.86, -74.80); the tween's onComplete, step24done, starts makebud.
    /// </summary>
    void step24()
    {
        Global.cancaozuo = false;
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 58.86308f, "z", -74.80006f,
                                                          "time", 1f,
                                                 "EaseType", "easeInOutQuad",
                                               "onComplete", "step24done",
                                        "onCompleteTarget", this.gameObject));

        tbpan.idealPos = new Vector3(58.86308f, 65, -74.80006f);
      

    }


    void step24done()
    {
        StartCoroutine("makebud");
    }
    /// <summary>
    /// Activates the first rally point and publishes RallyPoint to Global. It then spawns a temple
    /// and two farms 0.2 s apart, followed by six enemies: four en1, the first three of which get
    /// GoOccupy(false, BulidingEnum.None, false), and two en2. After 1 s, EN2's dialog leads to
    /// step25.
    /// </summary>
    IEnumerator makebud()
    {


        RallyPoint[0].gameObject.SetActive(true);
        Global.RallyPoint = RallyPoint;


        GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        boom.transform.position = new Vector3(56.3003f, 0.0001239777f, 10.30278f);
        NGUITools.PlaySound(appearSound);
        GameObject tepenmyG = (GameObject)Object.Instantiate(Temple, new Vector3(56.3003f, 0.0001239777f, 10.30278f), Quaternion.identity);

        yield return new WaitForSeconds(0.2f);;

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        boom.transform.position = new Vector3(63.18055f, 0, 5.50342f);
        NGUITools.PlaySound(appearSound);
        tepenmyG = (GameObject)Object.Instantiate(Farm, new Vector3(63.18055f, 0, 5.50342f), Quaternion.identity);


      

        yield return new WaitForSeconds(0.2f);;

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        boom.transform.position = new Vector3(58.51286f, 0, 0.9798527f);
        NGUITools.PlaySound(appearSound);
        tepenmyG = (GameObject)Object.Instantiate(Farm, new Vector3(58.51286f, 0, 0.9798527f), Quaternion.identity);
        yield return new WaitForSeconds(0.2f);;

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new  Vector3(53.79852f, 3.25f, 13.64399f);
        NGUITools.PlaySound(appearSound);
        // enno1 is reassigned for each spawn below.
        enno1 = ((GameObject)Object.Instantiate(en1, new Vector3(53.79852f, 3.25f, 13.64399f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enno1.Lv = 1;

        AI ww = enno1.GetComponent<AI>();
        ww.GoOccupy(false, BulidingEnum.None, false);
      
        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(62.29573f, 3.25f, 2.08849f);
        enno1 = ((GameObject)Object.Instantiate(en1, new Vector3(62.29573f, 3.25f, 2.08849f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enno1.Lv = 1;
        ww = enno1.GetComponent<AI>();
        ww.GoOccupy(false, BulidingEnum.None, false);
     

        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(58.00503f, 3.25f, 4.080322f);
        enno1 = ((GameObject)Object.Instantiate(en1, new Vector3(58.00503f, 3.25f, 4.080322f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enno1.Lv = 1;
        ww = enno1.GetComponent<AI>();
        ww.GoOccupy(false, BulidingEnum.None, false);
       


        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(69.3434f, 3.23f, 16.66247f);
        enno1 = ((GameObject)Object.Instantiate(en1, new Vector3(69.3434f, 3.23f, 16.66247f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enno1.Lv = 1;
    
        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(63.46651f, 3.25f, 12.80753f);
        NGUITools.PlaySound(appearSound);
        enno1 = ((GameObject)Object.Instantiate(en2, new Vector3(63.46651f, 3.23f, 12.80753f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enno1.Lv = 1;
     
        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_EnemyDeathLittle, true);
        boom.transform.position = new Vector3(59.56654f, 3.25f, 14.76336f);
        enno1 = ((GameObject)Object.Instantiate(en2, new Vector3(59.56654f, 3.23f, 14.76336f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enno1.Lv = 1;
      

        yield return new WaitForSeconds(1f);
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_23");

        temdhk.init(CharecterEnum.EN2, ab, string.Empty, this.gameObject, "step25", 1);
    }


    /// <summary>
    /// Pans to (50.35, -42.49) with step25done on completion and creates two more farms at once,
    /// without the 0.2 s gaps used in makebud.
    /// </summary>
    void step25()
    {
        Global.cancaozuo = false;
        iTween.MoveTo(cm.gameObject, iTween.Hash("x", 50.35339, "z", -42.49127f,
                                                          "time", 1f,
                                                 "EaseType", "easeInOutQuad",
                                               "onComplete", "step25done",
                                        "onCompleteTarget", this.gameObject));

        tbpan.idealPos = new Vector3(50.35339f, 65, -42.49127f);




        GameObject boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        boom.transform.position = new Vector3(40.9083f, 0, 45.89202f);
        NGUITools.PlaySound(appearSound);
        GameObject tepenmyG = (GameObject)Object.Instantiate(Farm, new Vector3(40.9083f, 0, 45.89202f), Quaternion.identity);


        boom = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        boom.transform.position = new Vector3(45.2621f, 0, 41.50864f);
        tepenmyG = (GameObject)Object.Instantiate(Farm, new Vector3(45.2621f, 0, 41.50864f), Quaternion.identity);
    }

    /// <summary>
    /// Jessie's two-line dialog leads to step26.
    /// </summary>
    void step25done()
    {
        duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
        ArrayList ab = new ArrayList();
        ab.Add("level1_1_24");
        ab.Add("level1_1_25");
        temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step26", 1);

       

    }

    /// <summary>
    /// Starts three things at once: CheckPoint for the rally hint, levelOver for the win check, and
    /// a GlobaAI component added to this object. From here the remaining tutorial steps and the win
    /// check run in parallel.
    /// </summary>
    void step26()
    {
        shoushi10.SetActive(true);
        StartCoroutine("CheckPoint");

        StartCoroutine("levelOver");
        this.gameObject.AddComponent<GlobaAI>();

    }

    /// <summary>
    /// Every 0.5 s tests bds.RallyPoint, where bds is the temple from step17. Any non-zero vector
    /// hides shoushi10 and opens Jessie's level1_1_26 dialog, leading to step27.
    /// </summary>
    IEnumerator CheckPoint()
    {
      

        yield return new WaitForSeconds(0.5f);;
        if (bds.RallyPoint != Vector3.zero)
        {
            shoushi10.SetActive(false);
            duihuakuang temdhk = ((GameObject)Object.Instantiate(dhk)).GetComponent<duihuakuang>();
            ArrayList ab = new ArrayList();
            ab.Add("level1_1_26");
            temdhk.init(CharecterEnum.Jessie, ab, string.Empty, this.gameObject, "step27", 0);
        }
        else
        {
            StartCoroutine("CheckPoint");
        }
    }

    void step27()
    {
       
        StartCoroutine("CheckYipian");
    }

    /// <summary>
    /// Every 0.5 s, once Global.myteam has at least six members, looks for the first Idle member
    /// with three or more layer-10 colliders within 6 units; layer 10 is the layer the blood loops
    /// put the heroes on. The hint goes to that unit's x + 2, fixed y 2.56, and z - 3, so a unit at
    /// (50, y, 10) gives (52, 2.56, 7). Without a match it tries again.
    /// </summary>
    IEnumerator CheckYipian()
    {
        yield return new WaitForSeconds(0.5f);;
        if (Global.myteam.Count > 5)
        {

            //尝试选择一个没人的人
            foreach (CharecterBaseScript ttt in Global.myteam)
            {

                if (ttt.currentStatus == CharecterStatusEnum.Idle)
                {
                   
                    // 1 << 10 is the bit mask for layer 10 alone.
                    yipian = Physics.OverlapSphere(ttt.transform.position, 6.0f, 1 << 10);

                    if (yipian.Length >= 3)
                    {
                        tpyipian = ttt.gameObject;
                        
                        break;
                    }
                }

               
            }

            if (tpyipian == null)
            {
                StartCoroutine("CheckYipian");
            }
            else
            {
            
                shoushi11.gameObject.SetActive(true);
                shoushi11.tovec3 = new Vector3(tpyipian.transform.position.x+2, 2.562954f,tpyipian.transform.position.z-3);


               //等待点击

                StartCoroutine("checkxuanzh");
        
 
            }

        }
        else
        {
            StartCoroutine("CheckYipian");
        }
    }

    /// <summary>
    /// Every 0.5 s counts team members whose status is Selected and hides shoushi11 once two or
    /// more are selected; one selected unit is not enough.
    /// </summary>
    IEnumerator checkxuanzh()
    {
        yield return new WaitForSeconds(0.5f);;
        int tepx = 0;
        foreach (CharecterBaseScript ttt in Global.myteam)
        {

            if (ttt.currentStatus == CharecterStatusEnum.Selected)
            {
                tepx++;
            }

        }

        if (tepx > 1)
        {
            shoushi11.gameObject.SetActive(false);
        }
        else
        {
          
            StartCoroutine("checkxuanzh");
        }
  
       
    }




    /// <summary>
    /// Scans Global.enemy and stops at the first unit that is not a Swordsman, HammerThrower or
    /// Cavalry, so enmy is only ever 0 or 1, and that unit's position goes into lastemyPosion. It
    /// re-runs every 0.01 s while such a unit exists. When none is left, the remaining enemies take
    /// a 99999 hit and control is blocked before the slow-motion zoom.
    /// </summary>
    IEnumerator levelOver()
    {
        int enmy = 0;
        foreach (CharecterBaseScript ttt in Global.enemy)
        {


            if (ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry)
            {
                enmy++;
                if (ttt != null)
                {
                    lastemyPosion = ttt.transform.position;
                }
                break;
            }



        }





        if (enmy == 0)
        {
            Global.iszhanting = true;
            foreach (CharecterBaseScript ttt in Global.enemy)
            {
                ttt.behit(99999, null, null, Resist.Physical);

            }



            Global.cancaozuo = false;

            if (lastemyPosion != Vector3.zero)
            {

                Vector3 vec3left_top_world = cm.cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2));
                Vector3 vec3right_rigbottom_screen = cm.cam.ScreenToWorldPoint(cm.cam.WorldToScreenPoint(lastemyPosion));


             
            }

            nowview = cm.cam.fieldOfView;

            // WaitForSeconds counts scaled time, so at timeScale 0.1 the 0.3 s wait below lasts
            // about 3 real seconds while the FOV tween toward 10 plays.
            Time.timeScale = 0.1f;

            iTween.ValueTo(this.gameObject, iTween.Hash("from", cm.cam.fieldOfView,
                                                                "to", 10f,
                                                                "time", 0.25f,
                                                                "onUpdate", "HPBar1Tweenb",
                                                                "EaseType", "easeInOutQuad"));

          


            yield return new WaitForSeconds(0.3f);;


            // Time scale is restored before zooming back out to Global.maxdistance over 0.5 s; the
            // 0.6 s wait lets that finish.
            Time.timeScale = 1;

            iTween.ValueTo(this.gameObject, iTween.Hash("from", 10f,
                                                                "to", Global.maxdistance,
                                                                "time", 0.5f,
                                                                "onUpdate", "HPBar1Tweenb",
                                                                "EaseType", "easeInOutQuad"));


            yield return new WaitForSeconds(0.6f);;

            // The flag lets the Victor panel and the UnlockBigLevel call happen only once, even if
            // this branch is reached again.
            if (!Global.islevelOver)
            {
                Global.islevelOver = true;
                Victor temDATA = ((GameObject)Object.Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();

                List<int> hhh = new List<int>();
                hhh.Add(1);
                hhh.Add(10);
                hhh.Add(2);
                hhh.Add(27);
                hhh.Add(23);
                temDATA.init(120, 120, 120, 200, hhh);

                //开启关卡
                Global.UnlockBigLevel(1);

            }

        }
        else
        {
            yield return new WaitForSeconds(0.01f);;
            StartCoroutine("levelOver");
        }
       

   
    }

    /// <summary>
    /// onUpdate target for both ValueTo tweens in levelOver: iTween passes each interpolated value,
    /// which is written straight into the camera's fieldOfView.
    /// </summary>
    void HPBar1Tweenb(float val)
    {
        cm.cam.fieldOfView = val;


    }




    /// <summary>
    /// Nudges the camera 1 unit per pass until lastemyPosion projects into the middle 45 to 55
    /// percent band on both screen axes; screen x moves world x and screen y moves world z. With
    /// Screen.width 1000, any screen x from 450 to 550 counts as centred. Passes repeat every 0.005
    /// s while any axis moved.
    /// </summary>
    IEnumerator movecam()
    {
        ydone = true;
        pos2 = cm.cam.WorldToScreenPoint(lastemyPosion);
        if (pos2.x > Screen.width * 0.55)
        {
            cm.transform.position = new Vector3(cm.transform.position.x + 1, cm.transform.position.y, cm.transform.position.z);
            ydone = false;
        }
       
        else if (pos2.x < Screen.width * 0.45)
        {
            cm.transform.position = new Vector3(cm.transform.position.x - 1, cm.transform.position.y, cm.transform.position.z);
            ydone = false;
        }

        if (pos2.y > Screen.height * 0.55)
        {
            cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y, cm.transform.position.z + 1);
            ydone = false;
        }

        else if (pos2.y < Screen.height * 0.45)
        {
            cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y, cm.transform.position.z - 1);
            ydone = false;
        }



        if (ydone == false)
        {
            yield return new WaitForSeconds(0.005f);;
            StartCoroutine("movecam");
        }
    }

    /// <summary>
    /// Result of the last OverlapSphere in CheckYipian.
    /// </summary>
    Collider[] yipian;
    private GameObject tpyipian; //英雄部队
    private GameObject[] emys;

    private float nowview;

    private Vector3 pos2;
    private bool ydone;

	/// <summary>
	/// Stays Vector3.zero until levelOver finds a remaining enemy that is not one of the three
	/// soldier types; levelOver and movecam read it.
	/// </summary>
	Vector3 lastemyPosion=Vector3.zero;

}
