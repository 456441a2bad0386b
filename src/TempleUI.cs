/*
 * Runs a temple's production panel: a queue of characters, a progress bar, and the spawning of
 * each finished fighter. show slides the panel in, closes other TempleUI panels at once and
 * restarts making. Every 0.3 s making pays for the queue head from Global.Daomi and starts a timed
 * tween that drives the bar and then calls step1. step1 dequeues the head and spawns it through
 * doZhangHuan. Closing slides the panel out, and Check deactivates it only once production is idle
 * and the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TempleUI : MonoBehaviour
{
    public GameObject cct;
    public TepUIItem A1;
    public TepUIItem A2;
    public TepUIItem A3;
    public bool toclose;
    public Camera cam;
    /// <summary>
    /// The building passed to show; spawn positions are measured from it.
    /// </summary>
    private GameObject originTem;
    /// <summary>
    /// Entry 0 is the unit being made or waiting for funds.
    /// </summary>
    public List<CharecterEnum> makeQueue = new List<CharecterEnum>();
    private Vector3 doneVec3;
    private Vector3 outvec3;
    private GameObject chaPiker;
    public NowMake nowmake;
    /// <summary>
    /// True from make until step1, so at most one unit is in production at a time.
    /// </summary>
    private bool ismaking = false;
    private CharecterEnum nowCharcter;
    public UISlider jindutiao;
    public UISprite headIco;
    public float lengqueTime;
    public TempleListItem list;
    public AudioClip closeSound;

    private void Awake()
    {
        name = name.Replace("(Clone)", string.Empty);
        // doneVec3, the shown position, keeps the panel's screen x and sets screen y to -15 pixels
        // before converting back to world space.
        if (Global.isPad)
        {
            cct.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            doneVec3 = cam.WorldToScreenPoint(cct.transform.position);
            doneVec3 = cam.ScreenToWorldPoint(new Vector3(doneVec3.x, -15, 0));			
		}
		else
		{
			cct.transform.localScale = new Vector3(1.4f, 1.4f, 1);
			doneVec3 = cam.WorldToScreenPoint(cct.transform.position);
			doneVec3 = cam.ScreenToWorldPoint(new Vector3(doneVec3.x, -15, 0));			
		}

        outvec3 = new Vector3(doneVec3.x, -1000, doneVec3.z);
        
		// The hidden position is one world unit below the shown one; only y is tweened between
		// them.
		outvec3 = new Vector3(doneVec3.x, doneVec3.y - 1f, doneVec3.z);

    }

    // Use this for initialization
    void Start()
    {
        list.refreash();
    }

    /// <summary>
    /// Does nothing while Global.iszhanting is set. Costs are 20, 35 and 50 for Swordsman, Cavalry
    /// and HammerThrower. Once make sets ismaking, CheckCanget fails, so the cost is taken once per
    /// unit. While the head cannot be afforded, the bar is held full with its icon, and an empty
    /// queue shows the NowZhe icon.
    /// </summary>
    IEnumerator making()
    {
        while (true)
        {
            if (!Global.iszhanting)
            {
                if (makeQueue.Count > 0)
                {                    
                    cctt = makeQueue[0];
                    if (cctt == CharecterEnum.Swordsman) {
                        needDao = 20;
                    } else if (cctt == CharecterEnum.Cavalry) {
                        needDao = 35;
                    } else if (cctt == CharecterEnum.HammerThrower) {
                        needDao = 50;
                    }
                    if (CheckCanget(needDao))
                    {
						Global.Daomi[Global.Team] = Global.Daomi[Global.Team] - needDao;
                        make(cctt, this.gameObject);
                    }
                    else
                    {
                        if (!ismaking)
                        {
                            if (cctt == CharecterEnum.Swordsman)
                            {
                                headIco.spriteName = "SwdIco";
                            }
                            else if (cctt == CharecterEnum.Cavalry)
                            {
                                headIco.spriteName = "cavalryIco";
                            }
                            else if (cctt == CharecterEnum.HammerThrower)
                            {
                                headIco.spriteName = "ThowerIco";
                            }

                            jindutiao.sliderValue = 1;
                        }
                    }
                }
                else
                {
                    jindutiao.sliderValue = 1;
                    headIco.spriteName = "NowZhe";                    
                }
            }    
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Needs enough funds for the current team and no unit in production; e.g. 30 funds against a
    /// cost of 35 gives false.
    /// </summary>
    bool CheckCanget(int needDaomi)
    {
        if (Global.Daomi[Global.Team] >= needDaomi && !ismaking)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs once per opening, guarded by toclose. Only a non-value iTween on this object is
    /// removed, so the value tween driving production keeps running. The panel snaps to the shown
    /// position before sliding down, and chencklosek is named as the completion callback that
    /// starts Check.
    /// </summary>
    public void close()
    {
        Global.cancaozuo = true;
        if (!toclose)
        {
            NGUITools.PlaySound(closeSound);
            iTween itwe = gameObject.GetComponent<iTween>();
            if (itwe != null)
            {
                if (itwe.type != "value")
                {
                    Destroy(itwe);
                }
            }
            cct.transform.position = doneVec3;
            iTween.MoveTo(cct, iTween.Hash("y", outvec3.y, "time", 0.4f, "EaseType", "easeInBack", "onComplete", "chencklosek"));
            toclose = true;
        }
    }

    /// <summary>
    /// Hides at once with no sound or tween; show uses it on other panels, and Check still decides
    /// when to deactivate.
    /// </summary>
    public void closeim()
    {
        if (!toclose)
        {
            cct.transform.position = outvec3;
            StartCoroutine("Check");
            toclose = true;
        }
    }

    private void chencklosek()
    {
        StartCoroutine("Check");        
    }


    /// <summary>
    /// Other TempleUI instances are found by instance ID and closed immediately. Stopping making
    /// before restarting it leaves a single production loop, and buds must be set here because
    /// doZhangHuan reads its RallyPoint.
    /// </summary>
    public void show(GameObject oriobj)
    {
        tpui = (TempleUI[])FindObjectsOfType(typeof(TempleUI));
        foreach (TempleUI myteep in tpui) {
            if (myteep.gameObject.GetInstanceID() != gameObject.GetInstanceID()) {
                myteep.closeim();
            }
        }
        
        StopCoroutine("making");
        StopCoroutine("Check");
	    originTem = oriobj;		
		buds = originTem.GetComponent<bulidScript>();
        
        toclose = false;
        A1.show();
        A2.show();
        A3.show();

        iTween itwe = gameObject.GetComponent<iTween>();
        if (itwe != null)
        {
            if (itwe.type != "value")
            {
                Destroy(itwe);
            }
        }        
        cct.transform.position = outvec3;
        iTween.MoveTo(cct, iTween.Hash("y", doneVec3.y, "time", 0.4f, "EaseType", "easeOutBack"));
        
        StartCoroutine("making");

    }
    

    /// <summary>
    /// Retries every second until input is allowed, nothing is in production, the queue is empty
    /// and the panel is closed. A closed panel therefore keeps producing while it waits here.
    /// </summary>
    IEnumerator Check()
    {
        yield return new WaitForSeconds(1f);
        if (Global.cancaozuo && !ismaking && makeQueue.Count == 0 && toclose)
        {
                gameObject.SetActive(false);                
        }
        else
        {
            StartCoroutine("Check");
        }
    }

    RaycastHit[] hitt;
    bool ismouse = false;

    TempleItems TItems;
    bulidScript buds;
    /// <summary>
    /// Handles one press at a time through ismouse, casting against layer 22 (mask 1 &lt;&lt; 22)
    /// up to 1000 units. Pressing a named control clears Global.cancaozuo, and releasing over
    /// CloseButton, zhanghuanBtn or bgCube sets it again.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !toclose && !ismouse)
        {
            ismouse = true;
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            hitt = Physics.RaycastAll(ray, 1000, 1 << 22);
            foreach (RaycastHit hitt2 in hitt)
            {
                
                if (hitt2.collider.gameObject.name == "CloseButton")
                {
                    Global.cancaozuo = false;
                    NGUITools.PlaySound(Global.SdTap);
                    close();
                    break;
                }
                else if (hitt2.collider.gameObject.name == "zhanghuanBtn")
                {
                    Global.cancaozuo = false;
                    hitt2.collider.gameObject.SendMessage("ZH");
                    break;
                }
                else if (hitt2.collider.gameObject.name.IndexOf("Items")>=0)
                {
                    Global.cancaozuo = false;
                    TItems = hitt2.collider.gameObject.GetComponent<TempleItems>();
                    // Item indexes start at 1, so a click never removes the unit in production.
                    makeQueue.RemoveAt(TItems.index);
                    list.refreash();
                    break;
                }
                else if (hitt2.collider.gameObject.name == "bgCube")
                {
                    Global.cancaozuo = false;
                    break;
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            hitt = Physics.RaycastAll(ray, 1000, 1 << 22);
            foreach (RaycastHit hitt2 in hitt)
            {

                if (hitt2.collider.gameObject.name == "CloseButton")
                {
                    Global.cancaozuo = true;
                    break;
                }
                else if (hitt2.collider.gameObject.name == "zhanghuanBtn")
                {
                    Global.cancaozuo = true;
                    break;
                }
                else if (hitt2.collider.gameObject.name == "bgCube")
                {
                    Global.cancaozuo = true;
                    break;
                }
            }
            ismouse = false;
        }

 

    }

    /// <summary>
    /// Spawns the finished unit at a free spot with a birth effect and sound. With a non-zero rally
    /// point and no enemy near, it runs to a random point in an 8 x 8 square around it, split along
    /// x by attack range: for rally x = 10 the square spans 6 to 14, range up to 3 gets 11.28 to
    /// 14, up to 5 gets 8.64 to 11.28, and longer ranges get 6 to 8.64.
    /// </summary>
    public void doZhangHuan(CharecterEnum chater)
    {
        Vector3 posiTH=getstartPositon();                

        GameObject ActiveObj = (GameObject)Instantiate(Global.CFXM2_Born);
        ActiveObj.transform.position = posiTH;
        ActiveObj.SetActive(true);
        
        if (chater == CharecterEnum.Swordsman)
        {
            Global.Swordsman.transform.position = posiTH;
            zhObj = (GameObject)Instantiate(Global.Swordsman);
            zhObj.transform.position = posiTH;
            NGUITools.PlaySound(Global.SdSwordsmanOut);

        }
        else if (chater == CharecterEnum.Cavalry)
        {
            Global.Cavalry.transform.position = posiTH;
            zhObj = (GameObject)Instantiate(Global.Cavalry);
            zhObj.transform.position = posiTH;
            NGUITools.PlaySound(Global.SdCavalryOut);
        }
        else if (chater == CharecterEnum.HammerThrower)
        {
            Global.HammerThrower.transform.position = posiTH;
            zhObj = (GameObject)Instantiate(Global.HammerThrower);
            zhObj.transform.position = posiTH;
            NGUITools.PlaySound(Global.SdHammerThrowerOut);
        }

        ttep = zhObj.GetComponent<CharecterBaseScript>();
        if (buds.RallyPoint != Vector3.zero)
        {
            if (!getzhouwei())
            {
                min = new Vector3(buds.RallyPoint.x - 4, 2, buds.RallyPoint.z - 4);
                max = new Vector3(buds.RallyPoint.x + 4, 2, buds.RallyPoint.z + 4);
                if (ttep.attackDistance <= 3)
                {
                    gotoPostion.x = UnityEngine.Random.Range(min.x + (max.x - min.x) * 0.66f, max.x);
                    gotoPostion.z = UnityEngine.Random.Range(min.z, max.z);
                }
                else if (ttep.attackDistance <= 5)
                {
                    gotoPostion.x = UnityEngine.Random.Range(min.x + (max.x - min.x) * 0.33f, min.x + (max.x - min.x) * 0.66f);
                    gotoPostion.z = UnityEngine.Random.Range(min.z, max.z);
                }
                else
                {
                    gotoPostion.x = UnityEngine.Random.Range(min.x, min.x + (max.x - min.x) * 0.33f);
                    gotoPostion.z = UnityEngine.Random.Range(min.z, max.z);
                }
                ttep.runto(gotoPostion, 0, false);
            }
            // When getzhouwei found an enemy, the fighter keeps its attack order and does not walk.
        }
    }

    /// <summary>
    /// Scans rows of 8 points, x stepping +1 and each row 1 further along -z, for a point with no
    /// collider within 1.3. A temple at the origin is first tried at (-2.851971, 3.5, -3). After
    /// 100 rows it returns the last point tried, even if occupied.
    /// </summary>
    private Vector3 getstartPositon()
    {
        float x0 = originTem.transform.position.x - 3.851971f;
        float z0 = originTem.transform.position.z - 3;
        float y0 = originTem.transform.position.y + 3.5f;
        
        Vector3 posdd = new Vector3();
        for (int r = 0; r < 100; r++) {
                for (int i = 0; i < 8; i++) {
                    posdd = new Vector3(x0 + i + 1f, y0, z0 - r);
                    Collider[] colliders = Physics.OverlapSphere(posdd, 1.3f);// 碰撞范围

                    if (colliders.Length == 0)
                    {
                        return posdd;
                    }
                }
        }
        return posdd;
    }

    /// <summary>
    /// Searches 10 units on the fighter's FindLayer mask; if anything is found, it sets nowstatus
    /// to 5, attacks the closest hit by squared distance, and returns true.
    /// </summary>
    private bool getzhouwei()
    {
        // Distances are taken from the spawned fighter's position.
        Collider[] colliders = Physics.OverlapSphere(zhObj.transform.position, 10f, ttep.FindLayer);// 碰撞范围
        if (colliders.Length > 0)
        {
            ttep.nowstatus = 5;

            odistance = Mathf.Infinity;
            posde = zhObj.transform.position;

            foreach (Collider collider in colliders)
            {
                diffc = (collider.gameObject.transform.position - posde);
                curDistance = diffc.sqrMagnitude;
                if (curDistance < odistance)
                {
                    conest = collider.gameObject;
                    odistance = curDistance;
                }
            }

            ttep.attack(conest);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Ignored while a unit is in production. Build times are 4, 6 and 8 s; the tween from 1 to 0
    /// feeds HPBar0Tween so the bar empties over that time, then calls step1.
    /// </summary>
    public void make(CharecterEnum now, GameObject doneObj)
    {
        
        if (!ismaking)
        {
            nowCharcter = now;

            ismaking = true;
            if (nowCharcter == CharecterEnum.Swordsman)
            {
                lengqueTime = 4f;
                headIco.spriteName = "SwdIco";
            }
            else if (nowCharcter == CharecterEnum.Cavalry)
            {
                lengqueTime = 6f;
                headIco.spriteName = "cavalryIco";
            }
            else if (nowCharcter == CharecterEnum.HammerThrower)
            {
                lengqueTime = 8f;
                headIco.spriteName = "ThowerIco";
            }

            iTween.ValueTo(
                this.gameObject,
                iTween.Hash("from", 1f, "to", 0f, "time", lengqueTime, "onUpdate", "HPBar0Tween", "onComplete", "step1")
                );
        }
    }
    /// <summary>
    /// ismaking is cleared before spawning, so the next making tick, within 0.3 s, can start the
    /// following unit.
    /// </summary>
    private void step1()
    {
        makeQueue.RemoveAt(0);
        ismaking = false;
        doZhangHuan(nowCharcter);
        list.refreash();
    }

    private void HPBar0Tween(float val)
    {
        jindutiao.sliderValue = val;
    }

    CharecterEnum cctt;
    int needDao;
    TempleUI[] tpui;
    #region zhanghuan

    /// <summary>
    /// Spawn state shared by doZhangHuan and getzhouwei; zhObj and ttep must be set before
    /// getzhouwei runs.
    /// </summary>
    private GameObject zhObj;

    private Vector3 min;
    private Vector3 max;
    private Vector3 gotoPostion;

    private CharecterBaseScript ttep;

    private Vector3 diffc;
    private float odistance;
    private float curDistance;
    private GameObject conest;
    private Vector3 posde;
    #endregion
}
