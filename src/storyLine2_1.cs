/*
 * Runs one scripted battle level in a Unity scene: it resets the shared Global lists, places the
 * camera, spawns the three heroes, farms, temples and every enemy group, then leaves three
 * coroutines polling the battle. Each enemy group's AI components are kept in lists for later
 * orders. The temple watcher re-sends an idle EN5 unit to occupy a temple whenever team C holds
 * none. The level-end watcher restarts itself until either no enemy other than swordsmen, hammer
 * throwers and cavalry is left (victory) or all three heroes are at zero HP (defeat). Either way
 * it plays a slow-motion camera zoom and shows the result UI once. Optional enemy spawns raise a
 * multiplier that scales the victory rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyLine2_1 : MonoBehaviour {
	public string NowLevel;

	/// <summary>
	/// Set in Awake from the object named "MainCamera"; levelOver and HPBar1Tweenb read its cam
	/// field of view.
	/// </summary>
	public CameraScript cm;


	
	/// <summary>
	/// Each hero field starts as a prefab and Start overwrites it with the spawned instance, so
	/// levelOver's HP checks read the live heroes.
	/// </summary>
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;
	
	public GameObject Temple;
	public GameObject Farm;
	private TBPan tbpan;
	public List<BoxCollider> RallyPoint;
	private AI enAi;
	
	public Vector3[] MonsterPiont=new Vector3[35];
	
	public GameObject EN1;
	public GameObject EN2;
	public GameObject EN3;
	public GameObject EN1boss2;
	public GameObject EN4;
	public GameObject EN5;
	private CharecterBaseScript[] findcharcter;
	private bulidScript[] findBulid;
	
	
	/// <summary>
	/// Per-type lists of enemy AI components filled by step1; only EN5s is read later, by
	/// checkTemple.
	/// </summary>
	private List<AI> EN5s=new List<AI>();
	private List<AI> EN2s=new List<AI>();
	private List<AI> EN1s=new List<AI>();
	private List<AI> EN4s=new List<AI>();
	
	/// <summary>
	/// Instance IDs of hammer throwers already given a move order, so checkemHammer orders each one
	/// once.
	/// </summary>
	private List<int> enhammers=new List<int>();
	/// <summary>
	/// Reward multiplier, starting at 1 and raised by each optional spawn in step1; with all six
	/// optional spawns it reaches 1 + 0.1 + 0.1 + 0.05 + 0.05 + 0.1 + 0.1 = 1.5.
	/// </summary>
	private float rstxishu=1;
	
	/// <summary>
	/// Delay in seconds before the next temple scan: 1 while team C has a temple, 20 after an EN5
	/// unit has been sent to occupy one.
	/// </summary>
	private int checkTemplewaitTime=1;
	
	void Awake(){
		
		cm = (CameraScript)GameObject.Find ("MainCamera").GetComponent ("CameraScript");
		
		cm.transform.position = new Vector3 (40.51207f, 65, -53.73961f);
	}
	void Start () {
		// The shared Global lists are cleared before this level fills them, so units and buildings
		// left from an earlier level are not counted.
		Global.Team = TeamEnum.A;
		Global.builds.Clear();
		Global.enemy.Clear ();
		Global.myteam.Clear ();
		Global.RallyPoint.Clear ();
		Global.RallyPoint=RallyPoint;
		
		Global.NowLevel = NowLevel;
		
		GameObject gp;
		
		gp=(GameObject)Instantiate(Avery.gameObject,  new Vector3(32.31275f, 3.25f, 25.75604f), Quaternion.identity); 
		Avery=gp.GetComponent<CharecterBaseScript>();
		
		gp=(GameObject)Instantiate(Jessie.gameObject,  new Vector3( 29.17328f, 3.25f, 21.27655f ), Quaternion.identity); 
		Jessie=gp.GetComponent<CharecterBaseScript>();
		
		gp=(GameObject)Instantiate(Aaron.gameObject,  new Vector3( 25.0077f, 3.25f, 26.32633f ), Quaternion.identity); 
		Aaron=gp.GetComponent<CharecterBaseScript>();
		
		Instantiate(Farm,new Vector3( 74.32734f, 0, 21.88001f),Quaternion.identity);
		Instantiate(Farm,new Vector3( 78.58609f, 0, 17.35155f),Quaternion.identity);
		Instantiate(Farm,new Vector3( 78.50154f, 0, 26.4302f),Quaternion.identity);
		Instantiate(Farm,new Vector3(  74.21968f, 0, 30.87814f),Quaternion.identity);
		Instantiate(Farm,new Vector3( 65.59947f, 0, 30.87814f),Quaternion.identity);
		Instantiate(Farm,new Vector3(69.85025f, 0, 17.35155f),Quaternion.identity);
		Instantiate(Farm,new Vector3(60.8184f, 0, 17.84488f),Quaternion.identity);
		Instantiate(Farm,new Vector3(  70.01286f, 0, 26.29061f),Quaternion.identity);
		Instantiate(Farm,new Vector3( 60.981f, 0, 26.68263f),Quaternion.identity);
		Instantiate(Farm,new Vector3( 65.39435f, 0, 22.0951f),Quaternion.identity);
		Instantiate(Temple,new Vector3( 76.4893f, 0.0001239777f, 38.51454f),Quaternion.identity);
		Instantiate(Temple,new Vector3(60.96585f, 0.0001239777f, 38.26924f),Quaternion.identity);
		
		// Coroutines are started by name; checkTemple and levelOver restart themselves by the same
		// names.
		StartCoroutine("step1");
		StartCoroutine("checkemHammer");
		StartCoroutine("checkTemple");
		StartCoroutine("levelOver");
	}
	
	
	IEnumerator step1(){
		CharecterBaseScript enemy1; 
		
		enemy1 = ((GameObject)Instantiate(EN3,new Vector3(87.82133f, 15.46005f, 33.96552f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		// Every enemy gets its level from Global.getRandomLv(15).
		enemy1.Lv = Global.getRandomLv(15);
		
		enAi = enemy1.GetComponent<AI>();
		enemy1.runto(new Vector3(87.36816f, 15.46005f, 32.64081f),0,false);
		// The AI is turned off after the move order, so these EN3 units hold the spot they were
		// sent to instead of acting on their own.
		enAi.enabled = false;
		
		
		enemy1 = ((GameObject)Instantiate(EN3,new Vector3(89.8904f, 15.46005f, 35.50539f ), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		
		enAi = enemy1.GetComponent<AI>();
		enemy1.runto(new Vector3(88.56517f, 15.46005f, 34.53245f),0,false);
		enAi.enabled = false;
		
		// Random.Range(0,10) returns an integer from 0 to 9, so "< 2" is a 20% chance for this
		// extra unit and its multiplier bonus.
		if(Random.Range(0,10)<2){
			enemy1 = ((GameObject)Instantiate(EN3,new Vector3(89.8904f, 15.46005f, 35.50539f ), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			
			enAi = enemy1.GetComponent<AI>();
			enemy1.runto(new Vector3(88.56517f, 15.46005f, 33.53245f),0,false);
			enAi.enabled = false;
			rstxishu+=0.1f;
		}
		
		enemy1 = ((GameObject)Instantiate(EN1boss2,new Vector3(89.8904f, 15.46005f, 35.50539f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		
		EN1Boss2Script en1bs=enemy1.gameObject.GetComponent<EN1Boss2Script>();
		// This unit uses the boss prefab but with its boss flag cleared.
		en1bs.isboss=false;
		
		enAi = enemy1.GetComponent<AI>();
		enemy1.runto(new Vector3(88.72655f, 15.46005f, 31.14738f),0,false);
		enAi.enabled = false;
		
		enemy1 = ((GameObject)Instantiate(EN5,new Vector3(96.75091f, 3.5f, 21.39563f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		
		enAi = enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN5,new Vector3( 99.66524f, 3.5f, 14.89201f ), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		
		enAi = enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN5,new Vector3( 95.00169f, 3.5f, 11.02547f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		
		enAi = enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		
		if(Random.Range(0,10)<2){
			enemy1 = ((GameObject)Instantiate(EN5,new Vector3( 100.00169f, 3.5f, 16.02547f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			
			enAi = enemy1.GetComponent<AI>();
			EN5s.Add(enAi);
			rstxishu+=0.1f;
		}
		
		enemy1 = ((GameObject)Instantiate(EN2,new Vector3( 95.7785f, 3.5f, 16.37242f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		
		enAi = enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		
		
		enemy1 = ((GameObject)Instantiate(EN2,new Vector3( 97.51497f, 3.5f, 15.21676f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		
		enAi = enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN2,new Vector3( 99.29639f, 3.5f, 12.13343f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		
		if(Random.Range(0,10)<2){
			enemy1 = ((GameObject)Instantiate(EN2,new Vector3( 103.3944f, 3.5f, 17.491f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN2s.Add(enAi);
			rstxishu+=0.05f;
		}
		
		enemy1 = ((GameObject)Instantiate(EN1,new Vector3( 118.6376f, 3.5f, 23.2156f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		// Only this first EN1 unit gets an immediate occupy order; the other EN1 units are just
		// added to the list.
		enAi.GoOccupy( true,BulidingEnum.None,true);
		
		EN1s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN1,new Vector3(109.085f, 3.5f, 27.09179f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN1,new Vector3( 117.7714f, 3.5f, 19.30083f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN1,new Vector3( 82.16826f, 3.5f, 11.50874f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN1,new Vector3( 96.38483f, 3.5f, 10.87888f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		
		if(Random.Range(0,10)<2){
			enemy1 = ((GameObject)Instantiate(EN1,new Vector3( 102.38483f, 3.5f, 13.87888f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN1s.Add(enAi);
			rstxishu+=0.05f;
		}
		
		enemy1 = ((GameObject)Instantiate(EN4,new Vector3( 109.8686f, 3.5f, 24.74531f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN4s.Add(enAi);
		
		enemy1 = ((GameObject)Instantiate(EN4,new Vector3( 114.9706f, 3.5f, 13.81889f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN4s.Add(enAi);
		
		if(Random.Range(0,10)<2){
			enemy1 = ((GameObject)Instantiate(EN4,new Vector3( 91.22498f, 3.5f, 15.37568f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN4s.Add(enAi);
			
			rstxishu+=0.1f;
		}
		
		if(Random.Range(0,10)<2){
			enemy1 = ((GameObject)Instantiate(EN4,new Vector3( 117.2934f, 3.5f, 35.76744f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN4s.Add(enAi);
			
			rstxishu+=0.1f;
		}
		
		
		yield return new WaitForSeconds(1f);
		
		
		
	}
	IEnumerator checkemHammer(){
		// Runs once, 0.3 seconds after Start, and is not restarted, so only hammer throwers
		// already in Global.enemy then get the order.
		yield return new WaitForSeconds(0.3f);
		foreach(CharecterBaseScript go in Global.enemy){
			if(go!=null && go.thisTeam==TeamEnum.C && go.Chartcer==CharecterEnum.HammerThrower){
				Debug.Log(go.GetInstanceID());
				if(!enhammers.Contains(go.GetInstanceID())){
					enhammers.Add(go.GetInstanceID());
					Debug.Log(go.GetInstanceID());
					// Sends the unit to a random point with x in 88–92.4 and z in 30.7–33.9; the
					// float upper bound selects the float overload of Random.Range.
					go.runto(new Vector3(Random.Range(88,92.4f), 14.60083f, Random.Range(30.7f,33.9f)),0,false);
				}
			}
		}
	}
	
	IEnumerator checkTemple(){
		bool hastem=false;
		// The wait uses the delay left by the previous scan: 1 second normally, 20 after an occupy
		// order so the sent unit has time to take a temple.
		yield return new WaitForSeconds(checkTemplewaitTime);
		
		
		findBulid = (bulidScript[])FindObjectsOfType(typeof(bulidScript));
		foreach(bulidScript go in findBulid){
			if(go!=null){
				// A temple counts if team C owns it now or owned it before (preown), so a temple
				// whose owner has been cleared still holds back a new order.
				if(go.own==TeamEnum.C ||go.preown==TeamEnum.C){
					if(go.t_buliding==BulidingEnum.Temple){
						hastem=true;
						checkTemplewaitTime=1;
						break;
						
					}
				}
			}
		}
		if(!hastem){
			// The first EN5 unit whose AI state is None gets the order; if none is idle, the wait
			// time stays as it was and the scan repeats.
			foreach(AI ttt in EN5s){
				if(ttt.state==AIState.None){
					/*一级战士还需要造庙*/
					ttt.GoOccupy(true,BulidingEnum.Temple,true);
					checkTemplewaitTime=20;
					break;
				}
			}
		}
		// Restarting itself makes this an endless poll for the life of this object.
		StartCoroutine("checkTemple");
	}
	
	
	
	IEnumerator levelOver()
	{
		yield return new WaitForSeconds(0.01f);		
		// The loop stops at the first enemy that is not a swordsman, hammer thrower or cavalry, so
		// most is only 0 or 1, a flag that such an enemy remains.
		int most=0;
		foreach(CharecterBaseScript ttt in Global.enemy){
			if(ttt.Chartcer!=CharecterEnum.Swordsman &&  ttt.Chartcer!=CharecterEnum.HammerThrower && ttt.Chartcer!=CharecterEnum.Cavalry){
				most++;
				break;
			}
			
		}
		
		if(most==0)
		{
			
			foreach(CharecterBaseScript ttt in Global.enemy){
				// On victory every enemy still listed takes 99999 physical damage, so leftover
				// swordsmen, hammer throwers and cavalry die too.
				ttt.behit(99999,null,null,Resist.Physical);
			}
			
			
			Global.iszhanting=true;
			Global.cancaozuo=false;
			
			// WaitForSeconds counts scaled time, so at a time scale of 0.2 the 0.6-second wait
			// below lasts about 3 real seconds of slow motion.
			Time.timeScale = 0.2f;
			
			// iTween calls HPBar1Tweenb by name with each tweened value, zooming the field of view
			// down to 10.
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			
			
			yield return new WaitForSeconds(0.6f);
			
			Time.timeScale = 1f;
			
			
			
			iTween.ValueTo(gameObject, iTween.Hash("from",10, "to", Global.maxdistance ,"time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			
			
			
			
			
			
			yield return new WaitForSeconds(0.6f);
			
			// Global.islevelOver makes sure the result screen is created once.
			if(!Global.islevelOver)
			{
				Global.islevelOver=true;
				
				
				
				Victor v=((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
				
				
				// For example, if LevelOverGetMoney returns 300 and rstxishu is 1.2, the player
				// gets (int)360 = 360 money.
				int getMoney=(int)(Global.LevelOverGetMoney(250,86)*rstxishu);
				int getExp=(int)(Global.LevelOverGetMoney(150,88)*rstxishu);
				
				
				int averyexp=getExp;
				int jessiexp=getExp;
				int aaronexp=getExp;
				// Each hero who has died at least once gets 80% of the experience, truncated: 150
				// becomes 120.
				if(Global.AveryDeath>0){
					averyexp=(int)(averyexp*0.8);
				}
				if(Global.JessieDeath>0){
					jessiexp=(int)(jessiexp*0.8);
				}
				if(Global.AaronDeath>0){
					aaronexp=(int)(aaronexp*0.8);
				}
				
				List<int> itemns=new List<int>();
				// Five rolls from 0 to 9999: below 100 (1%) asks for items with third argument 2,
				// 100–149 (0.5%) with 1, 150–299 (1.5%) with 0; each hit replaces the list, so the
				// last hit decides what init receives.
				for(int i=0;i<5;i++){
					int r=Random.Range(0,10000);
					
					if(r<100){
						itemns=Global.getoverItems(1,2);
					}else if(r<150){
						itemns=Global.getoverItems(1,1);
					}else if(r<300){
						itemns=Global.getoverItems(1,0);
					}
				}
				
				v.init(averyexp,jessiexp,aaronexp,getMoney,itemns);
			}
			
		}
		else if(Avery.HPValue<=0 && Jessie.HPValue<=0 && Aaron.HPValue<=0 )
		{
			Global.iszhanting=true;
			Global.cancaozuo=false;
			
			foreach(CharecterBaseScript ttt in Global.myteam){
				if(ttt!=null){
					// Null entries are skipped here, and every hero still listed is killed.
					ttt.behit(99999,null,null,Resist.Physical);
				}
			}
			
			Time.timeScale = 0.2f;
			
			
			
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			
			yield return new WaitForSeconds(0.6f);
			
			Time.timeScale = 1f;
			
			
			
			iTween.ValueTo(gameObject, iTween.Hash("from",10, "to", Global.maxdistance ,"time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			
			
			
			yield return new WaitForSeconds(0.6f);
			
			
			if(!Global.islevelOver)
			{
				Global.islevelOver=true;
				
				Instantiate(Resources.Load("UI/Lose"));
			}
		}
		else
		{
			
			// Neither end condition holds, so the check runs again after another 0.01 seconds.
			StartCoroutine("levelOver");
			
		}
	}
	
	
	/// <summary>
	/// onUpdate target for both iTween camera zooms; it sets the field of view straight from the
	/// tweened value.
	/// </summary>
	private void HPBar1Tweenb(float val){
		
		cm.cam.fieldOfView=val;
		
		
	}
	
}
