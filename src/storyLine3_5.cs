/*
 * Sets up and runs one battle map: it places the camera, spawns the three heroes, the farms, two
 * crystals and three temples, then spawns the enemy units and watches for a win or a loss. Start
 * resets the shared Global level state, instantiates the scene, plays the cloud intro and launches
 * two coroutines. step1 creates the enemies, and levelOver polls the outcome by restarting itself.
 * rstxishu is nudged by random spawn choices in Start and step1, and later scales the money and
 * experience reward. HPBar1Tweenb is the iTween callback that drives the end-of-level camera zoom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// Needs a GlobaAI component on the same GameObject, because Start fetches it with GetComponent and
/// writes its timers without a null check.
/// </summary>
public class storyLine3_5 : MonoBehaviour {


	/// <summary>
	/// Copied into Global.NowLevel in Start so other code can read which level is running.
	/// </summary>
	public string NowLevel;
	public CameraScript cm;
	/// <summary>
	/// Assigned a prefab in the Inspector. Start replaces it with the spawned clone, so the loss
	/// check in levelOver reads the live hero's HPValue and not the prefab's.
	/// </summary>
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;
	public GameObject Temple;
	public GameObject Farm;
	public GameObject Crystal;
	public bulidScript cry1;
    private TBPan tbpan;
    /// <summary>
    /// Handed to Global.RallyPoint by reference in Start, not copied.
    /// </summary>
    public List<BoxCollider> RallyPoint;
    /// <summary>
    /// Scratch reference reused by each spawn in step1. Only its last value survives.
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
	private GlobaAI globAI;
	private bulidScript bud;
    /// <summary>
    /// Reward multiplier, starting at 1. Extra north or south farms subtract 0.05 each (up to
    /// 0.15). Extra east farms add 0.05 each (up to 0.1), and the second EN1 going to occupy adds
    /// 0.1. The range is therefore 0.85 to 1.2. For example, one south extra plus the occupying EN1
    /// gives 1 - 0.05 + 0.1 = 1.05.
    /// </summary>
    private float rstxishu=1;
    /// <summary>
    /// One list per enemy prefab, each filled with the AI component of every unit step1 spawns from
    /// that prefab.
    /// </summary>
    private BetterList<AI> EN6s=new BetterList<AI>();
    private BetterList<AI> EN5s = new BetterList<AI>();
    private BetterList<AI> EN3s = new BetterList<AI>();
    private BetterList<AI> EN2s = new BetterList<AI>();
    private BetterList<AI> EN1s = new BetterList<AI>();
    private BetterList<AI> EN4s = new BetterList<AI>();
    private BetterList<AI> EN1boss2s = new BetterList<AI>();

    void Awake(){
        // Looks the camera up by object name "MainCamera" and by component name string. Renaming
        // either makes cm null, and the next line throws.
        cm = GameObject.Find ("MainCamera").GetComponent ("CameraScript") as CameraScript;

        cm.transform.position = new Vector3(73.43695f, 65f, -49.16398f);
		
	}
	// Use this for initialization
	void Start () {
		globAI=GetComponent<GlobaAI>();
		// The int overload of Random.Range excludes the maximum, so jubiTime falls in 500..699 and
		// AttackTime in 2200..2799.
		globAI.jubiTime=Random.Range(500,700);
		globAI.AttackTime=Random.Range(2200,2800);
		Global.Team=TeamEnum.A;
		// The shared Global lists are emptied here, before any unit or building is instantiated
		// below.
		Global.builds.Clear();
	    Global.enemy.Clear ();
	    Global.myteam.Clear ();
	    // Clearing the old list first and then pointing Global.RallyPoint at this component's list
	    // leaves the Inspector list itself untouched.
	    Global.RallyPoint.Clear();
	    Global.RallyPoint = RallyPoint;
        Global.NowLevel=NowLevel;
        // Holds a single point, so Random.Range(0, as1.Length) is Random.Range(0, 1) and always
        // picks index 0.
        Vector3[] as1=new Vector3[]{new Vector3(69.23972f, 3.25f, -6.899281f)
            		};
		// kk is 0, 1 or 2 with equal odds and chooses which hero starts at the as1 point. The
		// other two use fixed spots near z ≈ 30. For kk == 1, Jessie takes the as1 point while
		// Avery and Aaron keep their fixed positions.
		int kk=UnityEngine.Random.Range(0,3);
		if(kk==0){
			GameObject obj = (GameObject)GameObject.Instantiate (Avery.gameObject,as1[UnityEngine.Random.Range(0,as1.Length)], Quaternion.identity);
			Avery = obj.GetComponent<CharecterBaseScript> ();
            GameObject obj1 = (GameObject)GameObject.Instantiate (Jessie.gameObject, new Vector3(76.48507f, 3.25f, 28.6429f), Quaternion.identity);
			Jessie = obj1.GetComponent<CharecterBaseScript> ();
            GameObject obj2 = (GameObject)GameObject.Instantiate (Aaron.gameObject,  new Vector3(69.05223f, 3.25f, 32.89938f), Quaternion.identity);
			Aaron = obj2.GetComponent<CharecterBaseScript> ();
		}else if(kk==1){
            GameObject obj = (GameObject)GameObject.Instantiate (Avery.gameObject, new Vector3(80.47792f, 3.25f, 32.53691f), Quaternion.identity);
			Avery = obj.GetComponent<CharecterBaseScript> ();
            GameObject obj1 = (GameObject)GameObject.Instantiate (Jessie.gameObject, as1[UnityEngine.Random.Range(0,as1.Length)], Quaternion.identity);
			Jessie = obj1.GetComponent<CharecterBaseScript> ();
            GameObject obj2 = (GameObject)GameObject.Instantiate (Aaron.gameObject, new Vector3(69.05223f, 3.25f, 32.89938f), Quaternion.identity);
			Aaron = obj2.GetComponent<CharecterBaseScript> ();
		}else{
            GameObject obj = (GameObject)GameObject.Instantiate (Avery.gameObject,new Vector3(80.47792f, 3.25f, 32.53691f), Quaternion.identity);
			Avery = obj.GetComponent<CharecterBaseScript> ();
            GameObject obj1 = (GameObject)GameObject.Instantiate (Jessie.gameObject,  new Vector3(76.48507f, 3.25f, 28.6429f), Quaternion.identity);
			Jessie = obj1.GetComponent<CharecterBaseScript> ();
            GameObject obj2 = (GameObject)GameObject.Instantiate (Aaron.gameObject,as1[UnityEngine.Random.Range(0,as1.Length)], Quaternion.identity);
			Aaron = obj2.GetComponent<CharecterBaseScript> ();
		}
		
		GameObject.Instantiate (Farm, new Vector3(78.71828f, -0.09136868f, 48.06712f), Quaternion.identity);//三排北方向
		GameObject.Instantiate (Farm, new Vector3(70.02298f, -0.09136868f, 48.24071f), Quaternion.identity);
		GameObject.Instantiate (Farm, new Vector3(74.22994f, -0.09136868f, 43.93167f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(78.40854f, -0.09136868f, 39.61594f), Quaternion.identity);
		// Random.Range(0,10) yields 0..9, so values 0..3 give a 40% chance of this extra farm.
		// Each extra farm on the north or south side lowers rstxishu.
		if(UnityEngine.Random.Range(0,10)<4){
            GameObject.Instantiate (Farm, new Vector3(73.92955f, -0.09136868f, 35.40996f), Quaternion.identity);
		    rstxishu-=0.05f;
		}

        GameObject.Instantiate (Farm, new Vector3(71.63527f, -0.09136868f, -14.7142f), Quaternion.identity);//三排南方向
        GameObject.Instantiate (Farm, new Vector3(75.81095f, -0.09136868f, -19.18247f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(65.1682f, -0.09136868f, -17.3507f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(69.47913f, -0.09136868f, -21.81933f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(73.80251f, -0.09136868f, -26.13505f), Quaternion.identity);
		// Two independent 40% rolls for extra south farms, each lowering rstxishu by 0.05.
		if(UnityEngine.Random.Range(0,10)<4){
            GameObject.Instantiate (Farm, new Vector3(60.44718f, -0.09136868f, -21.77981f), Quaternion.identity);
		    rstxishu-=0.05f;
		}
		
        if(UnityEngine.Random.Range(0,10)<4){
            GameObject.Instantiate (Farm, new Vector3(64.88881f, -0.09136868f, -26.20267f), Quaternion.identity);
		    rstxishu-=0.05f;
		}

        GameObject.Instantiate (Farm, new Vector3(125.2136f, 4.996306f, 24.01519f), Quaternion.identity);//三排东方向
        GameObject.Instantiate (Farm, new Vector3(129.4806f, 4.996306f, 19.52538f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(120.6771f, 4.996306f, 19.61734f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(125.0672f, 4.996306f, 15.12171f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(128.895f, 4.996306f, 2.334725f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(133.2137f, 4.996306f, -2.194641f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(124.3925f, 4.996306f, -2.16067f), Quaternion.identity);
        GameObject.Instantiate (Farm, new Vector3(128.6808f, 4.996306f, -6.513457f), Quaternion.identity);
		// Two independent 40% rolls for extra east farms. Unlike the north and south extras, these
		// raise rstxishu by 0.05.
		if(UnityEngine.Random.Range(0,10)<4){
            GameObject.Instantiate (Farm, new Vector3(118.1204f, 4.996306f, 13.22128f), Quaternion.identity);
		    rstxishu+=0.05f;
		}
		
        if(UnityEngine.Random.Range(0,10)<4){
            GameObject.Instantiate (Farm, new Vector3(121.9526f, 4.996306f, -8.761994f), Quaternion.identity);
            rstxishu+=0.05f;
		}

        //主水晶
        bud=((GameObject)GameObject.Instantiate (Crystal, new Vector3(116.02f, 8.578194f, 27.3273f), Quaternion.identity)).GetComponent<bulidScript>();
		bud.Lv=Global.pinjunLevel;//水晶等级
		bud=((GameObject)GameObject.Instantiate (Crystal, new Vector3(113.4921f,8.578194f,3.269457f), Quaternion.identity)).GetComponent<bulidScript>();
		bud.Lv=Global.pinjunLevel;

        //神庙
        GameObject.Instantiate (Temple, new Vector3(65.38388f,-0.1289234f,41.7794f), Quaternion.identity);
        GameObject.Instantiate (Temple, new Vector3(130.0489f,4.873314f,10.53853f), Quaternion.identity);
        GameObject.Instantiate (Temple, new Vector3(60.20634f,-0.160326f,-11.74718f), Quaternion.identity);
		
		// The clouds are switched on and tweened outward over 8 seconds.
		CloudLeft.SetActive(true);
		CloudRight.SetActive(true);
		iTween.MoveTo(CloudLeft,  new Vector3(-134.2566f, 42.22246f, 20.7323f), 8f);
		iTween.MoveTo(CloudRight,  new Vector3(219.3013f, 21.57914f, 36.0043f), 8f);
		// The clouds are destroyed after 4 seconds, before their 8-second tween completes.
		Destroy(CloudLeft, 4f);
		Destroy(CloudRight, 4f);

		// Both coroutines are started by name string, so renaming step1 or levelOver breaks these
		// calls silently. StartCoroutine runs step1 up to its first yield immediately, so every
		// enemy exists before levelOver first checks after 0.1 seconds.
		StartCoroutine("step1");
		StartCoroutine("levelOver");
    }
    /// <summary>
    /// Spawns the enemy units at fixed points on the east side. Each unit gets a level from
    /// Global.getRandomLv(15) and has its AI stored in the matching list. All spawning happens
    /// before the single yield at the end.
    /// </summary>
    IEnumerator step1(){
        //野人1
        CharecterBaseScript enemy1=((GameObject)GameObject.Instantiate (EN1, new Vector3(126.7102f, 8.205786f, 8.768226f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        // The first EN1 is always sent to occupy.
        enAi.GoOccupy(true, BulidingEnum.None, true);
        EN1s.Add(enAi);


        enemy1=((GameObject)GameObject.Instantiate (EN1, new Vector3(116.1788f, 8.205786f, -5.654939f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        // Values 0..2 of 0..9 give the second EN1 a 30% chance to occupy. Only when it does is
        // rstxishu raised by 0.1.
        if(UnityEngine.Random.Range(0,10)<3){
            enAi.GoOccupy(true, BulidingEnum.None, true);
		    rstxishu+=0.1f;
		}
        EN1s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN1, new Vector3(121.5988f, 8.205786f, 24.43593f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN1s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN1, new Vector3(112.6494f, 8.205786f, 0.4503348f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN1s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN1, new Vector3(123.1808f, 8.205786f, 14.8735f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN1s.Add(enAi);
		
		
		//野人2
        enemy1=((GameObject)GameObject.Instantiate (EN2, new Vector3(122.0755f, 6.585513f, -2.575434f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN2s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN2, new Vector3(119.9307f, 6.585513f, 26.78465f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN2s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN2, new Vector3(119.9307f, 6.585513f, 8.824785f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN2s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN2, new Vector3(126.6522f, 6.585513f, -1.334683f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN2s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN2, new Vector3(118.589f, 6.585513f, 19.70835f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN2s.Add(enAi);


        //野人3
        enemy1=((GameObject)GameObject.Instantiate (EN3, new Vector3(127.2086f, 8.05552f, -4.299341f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN3s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN3, new Vector3(124.0948f, 8.05552f, 3.685724f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN3s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN3, new Vector3(126.6755f, 8.05552f, 19.9706f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN3s.Add(enAi);



        //野人4
        enemy1=((GameObject)GameObject.Instantiate (EN4, new Vector3(128.5213f, 8.154916f, 1.84668f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN4s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN4, new Vector3(125.5102f, 8.154916f, 14.74202f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN4s.Add(enAi);

        
        //野人5
        enemy1=((GameObject)GameObject.Instantiate (EN5, new Vector3(111.6325f, 8.16803f, 22.25241f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN5s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN5, new Vector3(111.6325f, 8.16803f, -4.019911f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN5s.Add(enAi);


        //野人6
        enemy1=((GameObject)GameObject.Instantiate (EN6, new Vector3(120.0033f, 8.532845f, -7.970797f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN6s.Add(enAi);

        enemy1=((GameObject)GameObject.Instantiate (EN6, new Vector3(118.3891f, 8.532845f, 16.04259f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
        enemy1.Lv=Global.getRandomLv(15);
        enAi= enemy1.GetComponent<AI> ();
        EN6s.Add(enAi);
        yield return new WaitForSeconds (1);
    }
    /// <summary>
    /// Runs once per 0.1 seconds by starting a fresh copy of itself in the final else branch.
    /// Victory is checked before loss, so if both hold in the same tick the level counts as won.
    /// </summary>
    IEnumerator levelOver(){
        yield return new WaitForSeconds(.1f);
        // most only ever becomes 0 or 1, because the loop breaks on the first enemy outside the
        // four listed kinds. A value of 0 means every remaining enemy is a Swordsman,
        // HammerThrower, Cavalry or Crystal, and that is treated as victory.
        int most=0;
        foreach(CharecterBaseScript ttt in Global.enemy){
            if(ttt.Chartcer!=CharecterEnum.Swordsman && ttt.Chartcer!=CharecterEnum.HammerThrower && ttt.Chartcer!=CharecterEnum.Cavalry && ttt.Chartcer!=CharecterEnum.Crystal){
                most++;
                break;
            }
        }
        if(most==0){
            Global.iszhanting=true;
            Global.cancaozuo=false;
            foreach(CharecterBaseScript ttt in Global.enemy){
                // Any enemies still left are finished off with a 99999 hit before the reward is
                // shown.
                ttt.behit(99999, null,null,Resist.Physical);
            }
            // WaitForSeconds counts scaled time, so at a timeScale of 0.2 the 0.6-second wait
            // lasts about 3 real seconds while the field of view zooms to 10. After that,
            // timeScale returns to 1 and the view zooms back out to Global.maxdistance.
            Time.timeScale=0.2f;
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView,"to",10f,"time",.3f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad" ));
            yield return new WaitForSeconds (.6f);
            Time.timeScale=1f;
			iTween.ValueTo(gameObject, iTween.Hash("from", 10f,"to",Global.maxdistance,"time",.5f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad" ));
            yield return new WaitForSeconds (.6f);
            // Global.islevelOver guards against a second result screen if a win or loss sequence
            // has already run.
            if(!Global.islevelOver){
                Global.islevelOver=true;
                Victor v= ((GameObject)GameObject.Instantiate (Resources.Load("UI/Victor"))).GetComponent<Victor>();
                // Both base values are scaled by rstxishu and truncated to int. For example, a
                // base of 400 with rstxishu at 1.05 gives 420.
                int getMoney=(int)(Global.LevelOverGetMoney(350,98)*rstxishu);
                int getExp=(int)(Global.LevelOverGetMoney(250,118)*rstxishu);
                int averyexp=getExp;
                int jessiexp=getExp;
                int aaronexp=getExp;
                // A hero with a recorded death keeps 80% of the experience, truncated. With getExp
                // at 420, that hero gets 336.
                if(Global.AveryDeath>0){
                   averyexp=(int)(averyexp*0.8);
                }
                if(Global.JessieDeath>0){
                   jessiexp=(int)(jessiexp*0.8);
                }
                if(Global.AaronDeath>0){
                   aaronexp=(int)(aaronexp*0.8);
                }
                List<int> nn=new List<int>();

                // Five rolls are made over 0..9999. Values below 100 (1%) call getoverItems(1,2),
                // 100..199 (1%) call getoverItems(1,1), and 200..499 (3%) call getoverItems(1,0).
                // The other 95% add nothing.
                for(int i=0;i<5;i++){
                    int r= Random.Range(0, 10000);
                    if(r<100){
                        nn=Global.getoverItems(1,2);
                    }else if(r<200){
                        nn=Global.getoverItems(1,1);
                    }else if(r<500){
                        nn=Global.getoverItems(1,0);
                    }

                }
                v.init(averyexp,jessiexp,aaronexp, getMoney, nn);
            }

        }else if(Avery.HPValue<=0 && Jessie.HPValue<=0 && Aaron.HPValue<=0){//输了
            // The loss branch is reached only when all three live hero clones have HPValue at or
            // below zero. It then mirrors the victory sequence on the player's side before loading
            // the UI/Lose prefab.
            Global.iszhanting=true;
            Global.cancaozuo=false;
            foreach(CharecterBaseScript ttt in Global.myteam){
                // The null check skips entries in Global.myteam whose objects are already gone.
                if(ttt!=null){
                    ttt.behit(99999, null,null,Resist.Physical);
                }
            }
            Time.timeScale=0.2f;
			// This zoom-in takes 0.5 seconds, where the victory zoom-in takes 0.3.
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView,"to",10f,"time",.5f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad" ));
            yield return new WaitForSeconds (.6f);
            Time.timeScale=1f;
			iTween.ValueTo(gameObject, iTween.Hash("from", 10f,"to",Global.maxdistance,"time",.5f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad" ));
            yield return new WaitForSeconds (.6f);
            if(!Global.islevelOver){
                Global.islevelOver=true;

                GameObject.Instantiate(Resources.Load ("UI/Lose"));
            }
        }else{
            // Neither outcome has been reached yet, so a new copy of this coroutine starts, and
            // its first line waits another 0.1 seconds.
            StartCoroutine("levelOver");
        }
    }



	/// <summary>
	/// Called by name through iTween's "onUpdate" key with each tweened value, so renaming it stops
	/// the zoom without any compile error.
	/// </summary>
	private void HPBar1Tweenb(float val){
		cm.cam.fieldOfView = val;
	}





}
