/*
 * Runs a scripted level as a chain of steps. On a fresh start it resets the shared Global lists
 * and flags, spawns the three heroes, and starts step1; map props are spawned either way. Each
 * step opens a dialog box, handing it the name of the step to continue with, or tweens the camera
 * with iTween calling the next step as onComplete. Polling coroutines watch the lantern timer, the
 * boss's HP and the heroes' HP. Global.islevelOver lets only the first finished outcome show the
 * victory dialogs or the lose screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class storyLine3_8 : MonoBehaviour 
{
	public string NowLevel;

	public CameraScript cm;

	/// <summary>
	/// Set to hero prefabs in the inspector; Start replaces each with the component of its spawned
	/// instance, so every later HP check and behit call targets the live hero.
	/// </summary>
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;

	private GameObject dhk;

	//地块
	public GameObject Temple;
	public GameObject Farm;
	public GameObject Crystal;
	public GameObject Lantern;


	private TBPan tbpan;
	private Vector3 origincam = new Vector3();
	
	/// <summary>
	/// Handed to Global.RallyPoint by reference in Start.
	/// </summary>
	public List<BoxCollider> RallyPoint;
	
	private AI enAi;
	public GameObject EN1;
	public GameObject EN2;
	public GameObject EN3;
	public GameObject EN1boss2;
	public GameObject EN4;
	public GameObject EN5;
	public GameObject EN6;
	public GameObject EN7;
	public GameObject EN3boss;


	public GameObject zhongliBoom;

	/// <summary>
	/// One list per enemy type, filled in step1. step7 indexes them directly, so step1 must add at
	/// least two EN2, one EN3 and three EN5 entries.
	/// </summary>
	private List<AI> EN7s = new List<AI>();
	private List<AI> EN6s = new List<AI>();
	private List<AI> EN5s = new List<AI>();
	private List<AI> EN3s = new List<AI>();
	private List<AI> EN2s = new List<AI>();
	private List<AI> EN1s = new List<AI>();
	private List<AI> EN4s = new List<AI>();
	private List<AI> EN1boss2s = new List<AI>();


	private CharecterBaseScript En3BossScript;
	/// <summary>
	/// Multiplies both reward totals in doaddmoney; at 1 the totals are unchanged apart from
	/// truncation to int.
	/// </summary>
	private float rstxishu = 1;
	
	public AudioClip En7Sd;
	public AudioClip boomSd;
	public GameObject em3bossboom;
	public GameObject grounddark;
	
	//游戏道具建筑
	private GlobaAI globAI;
	//建造塔
	private bulidScript bud;
	private BuildTempleAI[] temAI;
	private int gametime;
	
	public bool chubinflish;

	/// <summary>
	/// Only a fresh start sets the level name and the default camera position; a continued game
	/// keeps the camera where it is.
	/// </summary>
	void Awake(){
		if (!ContineCam.iscontine) {
			Global.NowLevel=NowLevel;
			cm=(CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
			//摄像机默认位置
			cm.transform.position=new Vector3(39.18147f,65,-69.90796f);
		}else{
			//继续
		}
	}

	// Use this for initialization
	void Start () {
		
		
		// Shared Global collections are cleared before anything spawns, so no entries from earlier
		// play remain in the builds, enemy, team or rally-point lists.
		if(!ContineCam.iscontine){
		Global.Team=TeamEnum.A;
		Global.builds.Clear ();
		Global.enemy.Clear ();
		Global.myteam.Clear();
		Global.RallyPoint.Clear();
		Global.RallyPoint=RallyPoint;
		Global.NowLevel=NowLevel;
			Global.daomiIsShow=false;
			Global.LanternIsShow=false;
		Global.cancaozuo=false;
		tbpan=cm.GetComponent<TBPan>();

		dhk=(GameObject)Resources.Load("UI/DHK");


		// Each hero field is overwritten with the spawned copy, so the prefab itself is no longer
		// reachable through it.
		GameObject av=(GameObject)Instantiate(Avery.gameObject,new Vector3(39.48031f,3.022003f,8.3092f),Quaternion.identity);			
		Avery=av.GetComponent<CharecterBaseScript>();
		
		GameObject jes=(GameObject)Instantiate(Jessie.gameObject,new Vector3(34.63109f,3.25f,4.796492f),Quaternion.identity);			
		Jessie=jes.GetComponent<CharecterBaseScript>();	
		
		GameObject aa=(GameObject)Instantiate(Aaron.gameObject,new Vector3(32.04863f,3.25f,12.8817f),Quaternion.identity);			
		Aaron=aa.GetComponent<CharecterBaseScript>();
		// The step chain, CheckDeath and the lantern logic only start here, so a continued game
		// runs none of them from this component.
		StartCoroutine("step1");
		}

		// Runs for both fresh and continued starts, so the camera return point and the lantern,
		// farm and temple props always exist.
		origincam=new Vector3(39.18147f,65,-69.90796f);
		Instantiate(Lantern,new Vector3(72.47184f,0.0185833f,14.8563f),Quaternion.identity  );
		Instantiate(Lantern,new Vector3(95.47021f,0.0185833f,6.304142f),Quaternion.identity  );
		Instantiate(Lantern,new Vector3(63.1266f,0.0185833f,6.304142f),Quaternion.identity  );
		Instantiate(Lantern,new Vector3(79.45939f,0.0185833f,4.985146f),Quaternion.identity  );
		Instantiate(Lantern,new Vector3(86.91235f,0.0185833f,-3.220661f),Quaternion.identity  );
		Instantiate(Lantern,new Vector3(70.9505f,0.0185833f,-3.274652f),Quaternion.identity  );
		Instantiate(Lantern,new Vector3(86.81075f,0.0185833f,13.48599f),Quaternion.identity  );
		
		Instantiate(Farm,new Vector3(165.5863f,-0.01465702f,26.09933f),Quaternion.identity );
		Instantiate(Farm,new Vector3(164.4299f,-0.01465702f,-15.58856f),Quaternion.identity );
		Instantiate(Farm,new Vector3(174.309f,-0.01465702f,26.05966f),Quaternion.identity );
		Instantiate(Farm,new Vector3(170.0822f,-0.01465702f,30.40416f),Quaternion.identity );
		Instantiate(Farm,new Vector3(173.7569f,-0.01465702f,-13.61374f),Quaternion.identity );
		
		Instantiate(Farm,new Vector3(183.5776f,-0.01465702f,-12.18791f),Quaternion.identity );
		Instantiate(Farm,new Vector3(155.4789f,-0.01465702f,-18.59255f),Quaternion.identity );
		Instantiate(Farm,new Vector3(169.8131f,-0.01465702f,21.75483f),Quaternion.identity );
		
		Instantiate(Temple,new Vector3(186.3375f,0.0001239777f,27.27453f),Quaternion.identity );
		Instantiate(Temple,new Vector3(192.1426f,0.0001239777f,-14.68279f),Quaternion.identity );
	}

	//开始刷怪
	private IEnumerator step1(){
		
		yield return new WaitForSeconds(0.2f);
		
		Global.refreashLantern();
		// Keeps checkEN7 from respawning EN7 until step7 clears the flag.
		Global.iszhanting=true;
		GameObject EN7ob=(GameObject)Instantiate(EN7,new Vector3(82.12532f,3.25f,1.579141f),Quaternion.identity);	
		CharecterBaseScript enemy1=EN7ob.GetComponent<CharecterBaseScript>();
		// EN7 takes the average level Global.pinjunLevel, while the other enemies here get
		// Global.getRandomLv(15).
		enemy1.Lv=Global.pinjunLevel;	
		enemy1.runto(new Vector3(81,3.25f,1.579141f),0,false);
		enAi=enemy1.GetComponent<AI>();
		EN7s.Add(enAi);
		
		GameObject EN2ob=(GameObject)Instantiate(EN2,new Vector3(117.457f,1.707664f,-6.466845f),Quaternion.identity);	
		enemy1=EN2ob.GetComponent<CharecterBaseScript>();
		enemy1.Lv=Global.getRandomLv(15);
		enemy1.runto(new Vector3(116,1.707664f,-6.466845f),0,false);
		enAi=enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		
		GameObject EN2ob2=(GameObject)Instantiate(EN2,new Vector3(119.457f,1.707664f,0.466845f),Quaternion.identity);	
		enemy1=EN2ob2.GetComponent<CharecterBaseScript>();
		enemy1.Lv=Global.getRandomLv(15);
		// This second EN2 runs to the same target point as the first one.
		enemy1.runto(new Vector3(116,1.707664f,-6.466845f),0,false);
		enAi=enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		
		GameObject EN3ob=(GameObject)Instantiate(EN3,new Vector3(120.9717f,3.996179f,-10.11513f),Quaternion.identity);	
		enemy1=EN3ob.GetComponent<CharecterBaseScript>();
		enemy1.Lv=Global.getRandomLv(15);
		enemy1.runto(new Vector3(118,1.707664f,-10.11513f),0,false);
		enAi=enemy1.GetComponent<AI>();
		EN3s.Add(enAi);

		GameObject EN5ob1=(GameObject)Instantiate(EN5,new Vector3(124.3059f,3.25f,-5.440929f),Quaternion.identity);	
		enemy1=EN5ob1.GetComponent<CharecterBaseScript>();
		enemy1.Lv=Global.getRandomLv(15);
		enemy1.runto(new Vector3(122,3.25f,-5.440929f),0,false);
		enAi=enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		
		GameObject EN5ob2=(GameObject)Instantiate(EN5,new Vector3(121.4178f,3.25f,-0.5862652f),Quaternion.identity);	
		enemy1=EN5ob2.GetComponent<CharecterBaseScript>();
		enemy1.Lv=Global.getRandomLv(15);
		enemy1.runto(new Vector3(120,3.25f,-0.5862652f),0,false);
		enAi=enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		
		GameObject EN5ob3=(GameObject)Instantiate(EN5,new Vector3(123,3.25f,3.054705f),Quaternion.identity);	
		enemy1=EN5ob3.GetComponent<CharecterBaseScript>();
		enemy1.Lv=Global.getRandomLv(15);
		enemy1.runto(new Vector3(121,3.25f,3.054705f),0,false);
		enAi=enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		
		
		
		yield return new WaitForSeconds(2.0f);
		
		// The dialog receives this object and "step2" as the step to continue with after the line
		// "Level3_8_1".
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_1");
		dhkjs.init(CharecterEnum.Avery,zlj,string.Empty,gameObject,"step2",0);
					
		// Started once and kept alive by restarting itself, so hero death is watched for the rest
		// of the level.
		StartCoroutine("CheckDeath");

	}


	/// <summary>
	/// Every 10 seconds, while not paused, drops destroyed EN7 entries and, once none are left,
	/// spawns a fresh EN7 with an effect and a sound at a fixed point.
	/// </summary>
	IEnumerator checkEN7(){
		while(true){
			yield return new WaitForSeconds(10);
			if(!Global.iszhanting){
				
				// Walks backward so RemoveAt does not shift entries not yet visited; destroyed
				// Unity objects compare equal to null.
				for (int i=EN7s.Count-1;i>= 0;i--){
					if(EN7s[i]==null){
						EN7s.RemoveAt(i);
					}
				}
				if(EN7s.Count==0)
				{
					GameObject zlb= (GameObject)Instantiate(zhongliBoom,new Vector3(81.41713f,3.25f,11.5817f),Quaternion.identity);
					//播放声音
					NGUITools.PlaySound(En7Sd);

					GameObject EN7ob=(GameObject)Instantiate(EN7,new Vector3(81.41713f,3.25f,11.5817f),Quaternion.identity);	
						
					CharecterBaseScript enemy1=EN7ob.GetComponent<CharecterBaseScript>();
					enemy1.Lv=Global.pinjunLevel;
					enemy1.runto(new Vector3(80,3.25f,11.5817f),0,false);
					enAi=enemy1.GetComponent<AI>();
					EN7s.Add(enAi);
					
					
				}
				
			}
			
		}
		
	}

	/// <summary>
	/// The pan's onComplete is empty, so this chain continues only through the dialog's
	/// "step3done"; the camera bounds are widened to cover the pan target.
	/// </summary>
	private void step2(){
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_2");
		dhkjs.init(CharecterEnum.Aaron,zlj,string.Empty,gameObject,"step3done",1);

		Global.cancaozuo=false;
		iTween.MoveTo(cm.gameObject,iTween.Hash("x",78.94498f,"z",-69.90796f,"time",1.0f,
		    "EaseType","easeInOutQuad","onComplete","","onCompleteTarget",gameObject));
		// tbpan's ideal position matches the tween's end point, with y kept at 65.
		tbpan.idealPos=new Vector3(78.94498f,65,-69.90796f);
		
		
		cm.setMaxPostion(new Vector3(38.16148f,65,-90.18243f),new Vector3(120.7967f,65,-37.62454f));
		
		
	}
	
	/// <summary>
	/// A coroutine so the next dialog opens one second after step2's dialog ends.
	/// </summary>
	private IEnumerator step3done(){
		yield return new WaitForSeconds(1.0f);
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_3");
		dhkjs.init(CharecterEnum.Jessie,zlj,string.Empty,gameObject,"step3",3);
	}
	
	private void step3(){
		
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_4");
		zlj.Add("Level3_8_5");
		dhkjs.init(CharecterEnum.EN7,zlj,string.Empty,gameObject,"step4",0);
		
	}
	
	/// <summary>
	/// Player control is off during the one-second pan; iTween calls step5 when the camera arrives.
	/// </summary>
	private void step4(){
		Global.cancaozuo=false;
		iTween.MoveTo(cm.gameObject,iTween.Hash("x",119.0723f,"z",-83.51488f,"time",1.0f,
		    "EaseType","easeInOutQuad","onComplete","step5","onCompleteTarget",gameObject));
		tbpan.idealPos=new Vector3(119.0723f,65,-83.51488f);
		
		
	}
	
	private void step5(){
		
		
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_6");
		zlj.Add("Level3_8_7");
		dhkjs.init(CharecterEnum.EN3,zlj,string.Empty,gameObject,"step6",0);
		
		
		
	}
	
	private void step6(){
		Global.cancaozuo=false;
		iTween.MoveTo(cm.gameObject,iTween.Hash("x",39.18147f,"z",-69.90796f,"time",1.0f,
		    "EaseType","easeInOutQuad","onComplete","step7","onCompleteTarget",gameObject));
		tbpan.idealPos=new Vector3(39.18147f,65,-69.90796f);
	}
	
	/// <summary>
	/// Hands control back, unpauses and starts a 120 lantern countdown that step8 polls.
	/// </summary>
	private void step7(){
		Global.cancaozuo=true;
		Global.iszhanting=false;
		
		Global.LanternIsShow=true;
		Global.lanternTimeUse=true;
		Global.lanternTime=120;
		
		// These indexes depend on the counts spawned in step1: two EN2, one EN3 and three EN5.
		EN2s[0].GoAttack(true);
		EN2s[1].GoAttack(true);
		EN3s[0].GoAttack(true);
		
		
		EN5s[0].GoOccupy(true,BulidingEnum.None,false);
		EN5s[1].GoOccupy(true,BulidingEnum.None,false);
		EN5s[2].GoOccupy(true,BulidingEnum.None,false);
		
		// checkEN7 starts only once the pause is lifted, and step8 starts polling the lantern
		// timer.
		StartCoroutine("checkEN7");
		StartCoroutine("step8");
	}
	
	/// <summary>
	/// Polls every 0.5 seconds by starting a new copy of itself until Global.lanternTime drops
	/// below zero.
	/// </summary>
	private IEnumerator step8(){
		yield return new WaitForSeconds(0.5f);
		// On a loss no lose screen is shown here; CheckDeath shows it once all three heroes'
		// HPValue is at or below zero.
		if(Global.lanternTime<0){
			StopCoroutine("checkEN7");
			// The player wins only with strictly more lanterns than team C; a tie such as 5
			// against 5 takes the losing branch.
			Global.iszhanting=true;
			//如果玩家小于对方则死
			if( Global.Lantern[Global.Team] > Global.Lantern[TeamEnum.C]){
				//判断获胜
				foreach(CharecterBaseScript ttt in Global.enemy){
					if(ttt!= null ){
						// Deals 99999 physical damage to each remaining enemy; EN7s get the same
						// through their CharecterBaseScript.
						ttt.behit(99999,null,null,Resist.Physical);	
					}
				}
				foreach(AI ttt in EN7s){
					if(ttt!= null ){
						CharecterBaseScript tep=ttt.GetComponent<CharecterBaseScript>();
						if(tep!= null && ttt!=null ){
							tep.behit(99999,null,null,Resist.Physical);	
						}
					}
				}
				yield return new WaitForSeconds(1);
				Global.LanternIsShow=false;
				duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
				ArrayList zlj=new ArrayList();
				zlj.Add("Level3_8_8");
				dhkjs.init(CharecterEnum.Avery,zlj,string.Empty,gameObject,"step9",2);
				// Saves the camera position so step11 can pan back to it after the boss reveal.
				origincam=cm.transform.position;
			}else{
				//失败
				Jessie.behit(99999,null,null,Resist.Physical);	
				Avery.behit(99999,null,null,Resist.Physical);	
				Aaron.behit(99999,null,null,Resist.Physical);	
				
			}
		}else{
			StartCoroutine("step8");
		}
	}
	
	/// <summary>
	/// Shakes the camera, pans two seconds toward the boss area with wider bounds, and spawns the
	/// boss 0.7 seconds into the pan.
	/// </summary>
	private IEnumerator step9(){
		//播放声音
		NGUITools.PlaySound(boomSd);
		iTween.ShakePosition(cm.gameObject,new Vector3(1f,1f,1f),1f);
		yield return new WaitForSeconds(1f);
		
		Global.cancaozuo=false;
		iTween.MoveTo(cm.gameObject,iTween.Hash("x",223.6592f,"z",-50.89474f,"time",2.0f,
		    "EaseType","easeInOutQuad","onComplete","step10","onCompleteTarget",gameObject));
		tbpan.idealPos=new Vector3(223.6592f,65,-50.89474f);
		
		
		cm.setMaxPostion(new Vector3(38.16148f,65,-90.18243f),new Vector3(238.9506f,65,-37.62454f));
		
		
		yield return new WaitForSeconds(0.7f);
		
		GameObject EN3b=(GameObject)Instantiate(EN3boss,new Vector3(230.4227f,2.639089f,23.58569f),Quaternion.identity);
		En3BossScript=EN3b.GetComponent<CharecterBaseScript>();
		En3BossScript.Lv=Global.pinjunLevel;
		En3BossScript.runto(new Vector3(230,2.639089f,23.58569f),0,false);
		
		// Overwrites the prefab field with the spawned instance, so bosswake later destroys this
		// instance.
		grounddark=(GameObject)Instantiate(grounddark,
			                                    new Vector3(230.4227f,2.639089f,23.58569f),
			                                    Quaternion.identity);
		
		
		Instantiate(em3bossboom,
			            new Vector3(230.4227f,2.639089f,23.58569f),
			            Quaternion.identity);
		
		
		
		yield return new WaitForSeconds(0.5f);
		//大BOSS停顿30秒
		En3BossScript.freeZe(30000);
	}
	
	
	
	
	
	/// <summary>
	/// Opens the dialog that continues to step11 and sets Global.daomiIsShow.
	/// </summary>
	private void step10(){
		
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		
		zlj.Add("Level3_8_9");
		dhkjs.init(CharecterEnum.Jessie,zlj,string.Empty,gameObject,"step11",1);
		
		Global.daomiIsShow=true;
	}
	
	/// <summary>
	/// Returns the camera to the position saved in step8's winning branch.
	/// </summary>
	private void step11(){
		Global.cancaozuo=false;
		iTween.MoveTo(cm.gameObject,iTween.Hash("x",origincam.x,"z",origincam.z,"time",1.5f,
		    "EaseType","easeInOutQuad","onComplete","step12","onCompleteTarget",gameObject));
		tbpan.idealPos=origincam;
	}
	
	/// <summary>
	/// Ends the boss-reveal pause and starts the 60-second wait before the boss moves.
	/// </summary>
	private void step12(){
		Global.iszhanting=false;
		Global.cancaozuo=true;
		StartCoroutine("bosswake");
	}
	
	private IEnumerator bosswake(){
		yield return new WaitForSeconds(60);
		//跳跃过去
		if(En3BossScript.isRgiht){
			// Plays Attack2 or its mirrored Attack2L according to the boss's isRgiht flag.
			En3BossScript.animation.CrossFade("Attack2");
		}else{
			En3BossScript.animation.CrossFade("Attack2L");
		}
		yield return new WaitForSeconds(2);
		Destroy(grounddark);
		En3BossScript.isFreeZe=false;
		StartCoroutine("levelOver");
	}
	
	
	
	//判断关卡游戏结束(玩家或者敌人死亡)
	private IEnumerator  levelOver(){
		// Polls every 0.01 seconds, restarting itself until the boss's HPValue is at or below
		// zero.
		yield return new WaitForSeconds(0.01f);
		
		if( En3BossScript.HPValue <=0){
			Global.iszhanting=true;
			Global.cancaozuo=false;
			//判断获胜
			foreach(CharecterBaseScript ttt in Global.enemy){
				// Kills every enemy except the EN3Boss itself.
				if(ttt!=null  && ttt.Chartcer!= CharecterEnum.EN3Boss){
					ttt.behit(99999,null,null,Resist.Physical);	
				}
			}
			

			// Unlocks big level 5 only if the unlock progress is still below it, so a higher value
			// is never lowered.
			if(Global.LevelUnlock<5){
				Global.UnlockBigLevel(5);
			}
			
			//慢出视野
			Time.timeScale=0.2f;
			// With Time.timeScale at 0.2 the scaled 0.6-second wait lasts about 3 real seconds
			// while the field of view zooms in to 10, before zooming back out to
			// Global.maxdistance.
			iTween.ValueTo(gameObject,iTween.Hash("from",cm.cam.fieldOfView,"to",10.0f,"time",0.3f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			Time.timeScale=1f;
			iTween.ValueTo(gameObject,iTween.Hash("from",10.0f,"to",Global.maxdistance,"time",0.5f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			// Shared with CheckDeath, so whichever outcome finishes first shows its ending and the
			// other does nothing.
			if(!Global.islevelOver){
				Global.islevelOver=true;
				//对白开始
				if(Avery.HPValue>0){
					// Only living heroes have their navigation stopped; dead ones are skipped.
					Avery.NavAge.Stop();	
				}
				if(Aaron.HPValue>0){
					Aaron.NavAge.Stop();	
				}
				if(Jessie.HPValue>0){
					Jessie.NavAge.Stop();
				}
				
				
				yield return new WaitForSeconds(2f);
				duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
				ArrayList zlj=new ArrayList();
		
				zlj.Add("Level3_8_10");
				dhkjs.init(CharecterEnum.EN3Boss,zlj,string.Empty,gameObject,"setp13",0);
				
			}
			
			
			
		}else{
			StartCoroutine("levelOver");
		}
		
	}
	
	/// <summary>
	/// setp13 to setp17 chain one dialog each, and setp18 then opens the victory screen.
	/// </summary>
	private void setp13(){
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		
		zlj.Add("Level3_8_11");
		dhkjs.init(CharecterEnum.Avery,zlj,string.Empty,gameObject,"setp14",1 );

		
	}
	
	
	private void setp14(){
		
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_12");
		zlj.Add("Level3_8_13");
		dhkjs.init(CharecterEnum.EN3Boss,zlj,string.Empty,gameObject,"setp15",0);
		
		
	}
	private void setp15(){
		
		
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_14");
		
		dhkjs.init(CharecterEnum.Jessie,zlj,string.Empty,gameObject,"setp16",0 );
		
	}
	private void setp16(){
		
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_15");
		
		dhkjs.init(CharecterEnum.Avery,zlj,string.Empty,gameObject,"setp17",1 );
		
	}
	private void setp17(){
		duihuakuang dhkjs= ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>(); 
		ArrayList zlj=new ArrayList();
		zlj.Add("Level3_8_16");
		
		dhkjs.init(CharecterEnum.Aaron,zlj,string.Empty,gameObject,"setp18",1 );
		
	}
	
	
	/// <summary>
	/// onUpdate target for the iTween.ValueTo calls, writing each tweened value to the camera's
	/// field of view.
	/// </summary>
	void HPBar1Tweenb(float val){
		cm.cam.fieldOfView=val;
	}

	private void setp18(){
		
		doaddmoney();
		
	}
	
	
	private void doaddmoney(){

		//胜利界面
		Victor victor= ((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
		
		// Reward totals are truncated to int after scaling; Lssorecore is passed to the victory
		// screen separately from the three hero scores.
		int score=(int)(Global.LevelOverGetMoney(8000,108)*rstxishu);
		int Lssorecore=(int)(Global.LevelOverGetMoney(12000,98)*rstxishu);
		int Avscore=score;
		int Jsscore=score;
		int Arscore=score;
		
		//如果死亡得分*0.8
		if(Global.AveryDeath>0){
			// A hero with any death gets 80 percent, e.g. 1000 becomes 800.
			Avscore = (int)(Avscore*0.8);
		}
		if(Global.JessieDeath>0){
			Jsscore = (int)(Jsscore*0.8);
		}
		if(Global.AaronDeath>0){
			Arscore = (int)(Arscore*0.8);
		}
		
		
		
		
		//判断关卡获得道具
		
		List<int> propget=new List<int>();
		int ran;
		// Five independent item rolls, each of which may add nothing.
		for(int i=0;i< 5;i++){
			
			
			// Random.Range with ints excludes 10000, so each roll is 0 to 9999: under 500 is 5
			// percent, 500 to 999 another 5 percent, 1000 to 1999 10 percent, and the rest gives
			// nothing.
			ran=UnityEngine.Random.Range(0,10000);
			if(ran<500){
				//获得2个modle
				propget.AddRange( Global.getoverItems(1,2));
			}
			else if(ran<1000){
				//1*modle
				propget.AddRange( Global.getoverItems(1,1));
			}
			else if(ran<2000){
				propget.AddRange( Global.getoverItems(1,0));
			}
			
		}
		
		victor.init(Avscore,Jsscore,Arscore,Lssorecore,propget);	
		
	}
	
	
	//检查角色是否死亡，如果死亡将关卡设置为失败
	private IEnumerator  CheckDeath(){
		// Polls every 0.01 seconds, restarting itself until all three heroes' HPValue is at or
		// below zero.
		yield return new WaitForSeconds(0.01f);
		if(Avery.HPValue<=0 && Jessie.HPValue<=0 && Aaron.HPValue<=0 ){
			Global.iszhanting=true;
			Global.cancaozuo=false;
			//判断获胜
			foreach(CharecterBaseScript ttt in Global.myteam){
				// Kills any remaining members of Global.myteam with 99999 physical damage.
				if(ttt!= null ){
					ttt.behit(99999,null,null,Resist.Physical);	
				}
			}
			//慢出视野
			Time.timeScale=0.2f;
			iTween.ValueTo(gameObject,iTween.Hash("from",cm.cam.fieldOfView,"to",10.0f,"time",0.5f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			Time.timeScale=1f;
			iTween.ValueTo(gameObject,iTween.Hash("from",10.0f,"to",Global.maxdistance,"time",0.5f,"onUpdate","HPBar1Tweenb","EaseType","easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			// The lose screen appears only if levelOver has not already ended the level.
			if(!Global.islevelOver){
				Global.islevelOver=true;
				//显示失败界面
				Instantiate(Resources.Load("UI/Lose"));
				
				
			}
		}else{
			StartCoroutine("CheckDeath");
		}
	}
	

}
