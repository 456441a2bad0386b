/*
 * Runs one scripted level. Start resets the shared Global state, spawns the three heroes, the
 * team-C temples, the crystals and the farms, then starts three coroutines. timeline raises
 * Global.Daomi for team C in stages and starts the enemy spawn loops, gameTime ends the spawning
 * after a random 260–319 seconds, and CheckDeath polls for a loss. Both gameTime and timeline can
 * set chubinflish and start levelOver, which waits until Global.enemy is empty before showing the
 * victory screen, with rewards scaled by rstxishu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyLine3_6 : MonoBehaviour
{
		public string NowLevel;
		public CameraScript cm;
		public CharecterBaseScript Avery;
		public CharecterBaseScript Jessie;
		public CharecterBaseScript Aaron;
		public GameObject Temple;
		public GameObject Farm;
		public GameObject Crystal;
		TBPan tbpan;
	
		public List<BoxCollider> RallyPoint;
		private AI enAi;
		public GameObject EN1;
		public GameObject EN2;
		public GameObject EN3;
		public GameObject EN1boss2;
		public GameObject EN4;
		public GameObject EN5;
		public GameObject EN6;
		GlobaAI globAI;
		bulidScript bud;

		BuildTempleAI[] temAI;
		/// <summary>
		/// Seconds after Start at which gameTime stops every spawn loop; the same value is copied
		/// to globAI.AttackTime.
		/// </summary>
		int gametime;
		/// <summary>
		/// Reward multiplier. It starts at 1.0, loses 0.1 per extra crystal and 0.05 per extra farm
		/// rolled in Start, and gains 0.05 for each high Daomi roll in timeline, so it ranges from
		/// 0.7 to 1.15. For example, two extra crystals and one extra farm give 0.75.
		/// </summary>
		float rstxishu = 1.0f;
		/// <summary>
		/// levelOver declares victory only while this is true, and gameTime checks it so that
		/// levelOver is not started twice.
		/// </summary>
		public	 bool chubinflish;
	
		List<AI> EN6s = new List<AI> ();
	List<AI> EN5s = new List<AI> ();
	List<AI> EN3s = new List<AI> ();
	List<AI> EN2s = new List<AI> ();
	List<AI> EN1s = new List<AI> ();
	List<AI> EN4s = new List<AI> ();
	List<AI> EN1boss2s = new List<AI> ();
		Vector3 ramdve3;

	void Awake ()
	{
				// The camera is found and placed in Awake, so it is already in position before any
				// Start runs.
				cm = (CameraScript)GameObject.Find ("MainCamera").GetComponent ("CameraScript");
				cm.transform.position = new Vector3 (63.73342f, 65.0f, -78.04113f);
	}
		
	
	void Start ()
	{
				// The Global collections outlive the scene, so they are cleared before this level
				// registers its own buildings and units; RallyPoint is then replaced with this
				// scene's colliders.
				Global.Team = TeamEnum.A;
				Global.builds.Clear ();
				Global.enemy.Clear ();
				Global.myteam.Clear ();
				Global.RallyPoint.Clear ();
				Global.RallyPoint = this.RallyPoint;
				Global.NowLevel = NowLevel;
		// The prefab references are overwritten with the spawned instances, so CheckDeath later
		// reads the HP of the live heroes rather than of the prefabs.
		GameObject go = (GameObject)Instantiate (Avery.gameObject, new Vector3 (69.71272f, 2.8176f, 7.809931f), Quaternion.identity);
				this.Avery = go.GetComponent<CharecterBaseScript> ();
				GameObject go2 = (GameObject)Instantiate (Jessie.gameObject, new Vector3 (49.16852f, 3.25f, -0.5871388f), Quaternion.identity);
				this.Jessie = go2.GetComponent<CharecterBaseScript> ();
				GameObject go3 = (GameObject)Instantiate (Aaron.gameObject, new Vector3 (62.34939f, 3.25f, 4.35326f), Quaternion.identity);
				this.Aaron = go3.GetComponent<CharecterBaseScript> ();	
				globAI = (GlobaAI)this.GetComponent ("GlobaAI");
				// The int overload of Random.Range excludes its upper bound, so jubiTime is 70–89
				// and gametime is 260–319.
				globAI.jubiTime = Random.Range (70,90);
				gametime = Random.Range (260, 320);
				globAI.AttackTime = gametime;//我方出兵的时间
				// Twelve temples in three groups of four are handed to team C through preown and
				// Occupying. Each group sits near one of the three regions where addEnemy spawns
				// enemies.
				bulidScript cs = ((GameObject)Instantiate (Temple, new Vector3 (-147.2766f, -11.13361f, 28.42622f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (-147.2766f, -11.13361f, 8.11524f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (-120.5309f, -11.13361f, 8.11524f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (-120.5309f, -11.13361f, 28.42622f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (242.9925f, -14.41796f, -1.605848f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (268.1447f, -14.41796f, -1.605848f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (268.1447f, -14.41796f, 26.22645f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (242.9925f, -14.41796f, 26.22645f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (47.34394f, -12.03012f, -139.4765f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (78.5602f, -12.03012f, -139.4765f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (78.5602f, -12.03012f, -119.5275f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				cs = ((GameObject)Instantiate (Temple, new Vector3 (47.34394f, -12.03012f, -119.5275f), Quaternion.identity)).GetComponent<bulidScript> ();
				cs.preown = TeamEnum.C;
				cs.Occupying ();

				// Six crystals always spawn at Global.pinjunLevel. Two more each appear with a 40%
				// chance, because Range(0,10) yields 0–9 and only 0–3 pass. Each extra crystal
				// that appears cuts rstxishu by 0.1.
				bud = ((GameObject)Instantiate (Crystal, new Vector3 (41.95272f, 3.598089f, 13.78358f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;
				bud = ((GameObject)Instantiate (Crystal, new Vector3 (37.65024f, 3.598089f, 17.35015f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;
				bud = ((GameObject)Instantiate (Crystal, new Vector3 (35.14471f, 3.605545f, 13.93159f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;
				bud = ((GameObject)Instantiate (Crystal, new Vector3 (80.96023f, 3.598089f, 15.45447f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;
				bud = ((GameObject)Instantiate (Crystal, new Vector3 (85.5104f, 3.598089f, 19.47088f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;
				bud = ((GameObject)Instantiate (Crystal, new Vector3 (87.28118f, 3.561397f, 15.23856f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;
				if(UnityEngine.Random.Range(0,10)<4)
				{
								bud = ((GameObject)Instantiate (Crystal, new Vector3 (80.96023f, 3.598089f, 21.21011f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;	
				rstxishu -=0.1f;
				}
				if(UnityEngine.Random.Range(0,10)<4)
				{
								bud = ((GameObject)Instantiate (Crystal, new Vector3 (41.95272f, 3.598089f, 19.61594f), Quaternion.identity)).GetComponent<bulidScript> ();
				bud.Lv = Global.pinjunLevel;
				rstxishu -=0.1f;	
				}
				// These two temples keep their prefab ownership, since neither preown nor
				// Occupying is set on them.
				Instantiate (Temple, new Vector3 (48.51618f, 0.0001239777f, 16.76686f), Quaternion.identity);
				Instantiate (Temple, new Vector3 (69.79759f, 0.0001239777f, 16.44811f), Quaternion.identity);

				Instantiate (Farm, new Vector3 (61.04989f, -0.110836f, 24.84871f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (65.34419f, -0.110836f, 20.20103f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (56.40781f, -0.110836f, 20.50583f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (60.60287f, -0.110836f, 15.81586f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (64.85704f, -0.110836f, 11.33016f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (53.65115f, -0.110836f, 13.67602f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (58.13245f, -0.110836f, 9.079916f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (49.04839f, -0.110836f, 9.161593f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (53.46795f, -0.110836f, 4.611945f), Quaternion.identity);
				// Each of the two optional farms appears with a 40% chance and lowers rstxishu by
				// 0.05.
				if(UnityEngine.Random.Range(0,10)<4)
				{
								Instantiate (Farm, new Vector3 (70.15011f, -0.110836f, 24.57679f), Quaternion.identity);
								rstxishu -=0.05f;
				}
				if(UnityEngine.Random.Range(0,10)<4)
				{
								Instantiate (Farm, new Vector3 (74.37952f, -0.110836f, 20.00171f), Quaternion.identity);
								rstxishu -=0.05f;
				}

				Instantiate (Farm, new Vector3 (25.5088f, -12.56755f, -7.778f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (32.75125f, -12.56755f, -9.851684f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (28.11078f, -12.56755f, -14.31527f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (77.03687f, -12.56755f, -11.48171f), Quaternion.identity);
				Instantiate (Farm, new Vector3 (83.69012f, -12.56755f, -8.933083f), Quaternion.identity);
				// The coroutines are started by name so that gameTime can stop timeline with
				// StopCoroutine(string).
				StartCoroutine ("gameTime");
				StartCoroutine ("timeline");
				StartCoroutine ("CheckDeath");
	}

		
	/// <summary>
	/// Ends the spawning phase after gametime seconds by stopping the seven spawn loops and
	/// timeline. This only works because all of them were started by name. If timeline has already
	/// set chubinflish, levelOver is not started again.
	/// </summary>
	IEnumerator gameTime ()
	{
		yield return new WaitForSeconds (gametime);
		StopCoroutine ("addEN1");
		StopCoroutine ("addEN2");
		StopCoroutine ("addEN3");
		StopCoroutine ("addEN4");
		StopCoroutine ("addEN5");
		StopCoroutine ("addEN6");
		StopCoroutine ("En1Boss2");
		StopCoroutine ("timeline");
		if (!chubinflish) {
			chubinflish = true;
			StartCoroutine ("levelOver");
		}
	}
	/// <summary>
	/// Scripted wave schedule. Its waits add up to 221–267 seconds (21, then 50–69, then three gaps
	/// of 10–19, then 60 and 60). With gametime at 260–319, timeline may finish first and start
	/// levelOver itself, or gameTime may stop it partway through.
	/// </summary>
	IEnumerator timeline ()
	{
		int daomi = Random.Range (200, 300);
		yield return new WaitForSeconds (21);
		// The temple AIs are collected once here and reused in the later phases. The null checks
		// skip any that were destroyed in the meantime, because destroyed Unity objects compare
		// equal to null.
		temAI = (BuildTempleAI[])GameObject.FindObjectsOfType (typeof(BuildTempleAI));
		foreach(BuildTempleAI aaa in temAI)
		{
			if(aaa!=null)
			{
					aaa.lengqueCavalry = -10099;
					aaa.lengquehammer = -99999;
			}
		}
		// Global.Daomi for team C rises in stages: 200–299 here, then 400–549, 500–699, 600–799
		// and finally 800–999.
		Global.Daomi [TeamEnum.C] = daomi;
		yield return new WaitForSeconds (UnityEngine.Random.Range (50, 70));
		StartCoroutine ("addEN1");
		Global.Daomi [TeamEnum.C] = UnityEngine.Random.Range (400, 550);
		foreach(BuildTempleAI aaa in temAI)
		{
			if(aaa!=null)
			{
			aaa.lengqueFlag = -9999;
			aaa.lengqueCavalry = 100;
			aaa.lengquehammer = -99999;
			}
		}
		yield return new WaitForSeconds (UnityEngine.Random.Range (10, 20));
		StartCoroutine ("addEN2");
		yield return new WaitForSeconds (UnityEngine.Random.Range (10, 20));
		StartCoroutine ("addEN3");
		yield return new WaitForSeconds (UnityEngine.Random.Range (10, 20));
		StartCoroutine ("addEN4");
		StartCoroutine ("addEN5");
		StartCoroutine ("En1Boss2");
		StartCoroutine ("addEN6");
		// A late roll in the upper half of its range adds 0.05 to rstxishu. For example, dm = 650
		// passes 600 and raises the multiplier, while 550 does not.
		int dm = UnityEngine.Random.Range (500, 700);
		if (dm >= 600) {
						rstxishu +=0.05f;
						
				}
		Global.Daomi [TeamEnum.C] = dm;
		foreach(BuildTempleAI aaa in temAI)
		{
			if(aaa!=null)
			{
				aaa.lengqueFlag = 10;
				aaa.lengqueCavalry = 0;
				aaa.lengquehammer = 0;

			}
		}
		yield return new WaitForSeconds (60);
		dm = UnityEngine.Random.Range (600, 800);
		if (dm >= 700) {
						rstxishu +=0.05f;
						
				}
		Global.Daomi [TeamEnum.C] = dm;
		yield return new WaitForSeconds (60);
		 dm = UnityEngine.Random.Range (800, 1000);
		if (dm >= 900) {
						rstxishu +=0.05f;
						
				}
		Global.Daomi [TeamEnum.C] = dm;
				// chubinflish is set here without checking it first; gameTime's own check then
				// keeps a second levelOver from starting if gameTime fires later.
				chubinflish = true;
				
				StartCoroutine ("levelOver");
	}

	/// <summary>
	/// Each spawn loop waits a random interval from its own range, spawns one enemy of its type,
	/// and repeats until gameTime stops it.
	/// </summary>
	IEnumerator addEN1 ()
	{
		while (true) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (7.0f, 14.0f));
						addEnemy (EN1);
				}
	}

	IEnumerator addEN2 ()
	{
		while (true) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (18.0f, 30.0f));
						addEnemy (EN2);
				}
	}

	IEnumerator addEN3 ()
	{
		while (true) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (25.0f, 45.0f));
						addEnemy (EN3);
				}
	}

	IEnumerator addEN4 ()
	{
		while (true) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (30.0f, 45.0f));
						addEnemy (EN4);
				}
	}

	IEnumerator addEN5 ()
	{
		while (true) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (25.0f, 35.0f));
						addEnemy (EN5);
				}
	}

	IEnumerator En1Boss2 ()
	{
		while (true) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (40.0f, 55.0f));
						addEnemy (EN1boss2);
				}
	}

	IEnumerator addEN6 ()
	{
		while (true) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (28.0f, 45.0f));
						addEnemy (EN6);
				}
	}
		
	/// <summary>
	/// Picks one of three spawn regions. The second Random.Range is a fresh draw, so the first
	/// region is chosen 1/3 of the time, the second 2/3 × 1/3 = 2/9 of the time, and the third the
	/// remaining 4/9.
	/// </summary>
	void addEnemy (GameObject eny)
	{
		if (UnityEngine.Random.Range (0, 3) == 0) {
						ramdve3 = new Vector3 (Random.Range (-145f, -109f), -11.08923f, Random.Range (-18f, 18f));	
				} else if (UnityEngine.Random.Range (0, 3) == 1) {
						ramdve3 = new Vector3 (Random.Range (234f, 269f), -12.79664f, Random.Range (-18f, 16f));	
				} else {
						ramdve3 = new Vector3 (Random.Range (42, 84.70426f), -12.18878f, Random.Range (-161.8107f, -117.9997f));
						
				}
		GameObject go = (GameObject)Instantiate (eny, ramdve3,
                               Quaternion.identity);
				
				// Each spawned enemy gets its level from Global.getRandomLv(15) and is sent to
				// attack at once through GoAttack(true).
				CharecterBaseScript Gop1 = go.GetComponent<CharecterBaseScript> ();
				Gop1.Lv = Global.getRandomLv (15);
				Gop1.NavAge.walkableMask = 12;

				// Bosses spawned by these loops are marked isboss false on their EN1Boss2Script;
				// ensbs2 keeps only the most recent one.
				if (Gop1.Chartcer == CharecterEnum.EN1Boss2) {
						ensbs2 = go.gameObject.GetComponent<EN1Boss2Script> ();
						ensbs2.isboss = false;
				}
				AI ggg = Gop1.GetComponent<AI> ();
				ggg.GoAttack (true);
		
				
				
		}


		EN1Boss2Script ensbs2;

		/// <summary>
		/// Polls for defeat about every 0.01 s by restarting itself until all three heroes have HP
		/// at or below zero. Input is then locked, each non-null member of Global.myteam takes a
		/// 99999 hit, and time slows while the field of view zooms to 10 and back out to
		/// Global.maxdistance.
		/// </summary>
		IEnumerator CheckDeath ()
		{
				yield return new WaitForSeconds (0.01f);
	
				if (this.Avery.HPValue <= 0 && this.Jessie.HPValue <= 0 && this.Aaron.HPValue <= 0) {
						Global.iszhanting = true;
						Global.cancaozuo = false;
						foreach (CharecterBaseScript ttt in Global.myteam) {
								if (ttt != null) {
										ttt.behit (99999, null, null, Resist.Physical);
										
								}
						}
				
				
						// WaitForSeconds uses scaled time, so at timeScale 0.2 the 0.6-second wait
						// lasts about 3 real seconds before normal speed returns.
						Time.timeScale = 0.2f;
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", this.cm.cam.fieldOfView, "to", 10.0f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);
						Time.timeScale = 1;
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);
				
						// Global.islevelOver lets only one of the Lose and Victor screens appear.
						// Whichever of CheckDeath and levelOver reaches this check first shows its
						// screen, and the other shows nothing.
						if (!Global.islevelOver) {
								Global.islevelOver = true;
								Instantiate (Resources.Load ("UI/Lose"));
						}		
				} else {
						StartCoroutine ("CheckDeath");
				}
		}
	
		

	
	
		/// <summary>
		/// Polls about every 0.01 s until Global.enemy has no entries and chubinflish is set. most
		/// only records whether at least one enemy exists, because the loop breaks after the first
		/// entry. On success it plays the same slow-motion zoom as CheckDeath and then builds the
		/// Victor screen.
		/// </summary>
		IEnumerator levelOver ()
		
		{	
				yield return new WaitForSeconds (0.01f);
				int most = 0;
				foreach (CharecterBaseScript ttt in Global.enemy) {
						most++; 
						break;
				}
		
				if ((most == 0) && (chubinflish)) {
			
						foreach (CharecterBaseScript ttt in Global.enemy) {
								ttt.behit (99999, null, null, Resist.Physical);
						}
						Global.iszhanting = true;
						Global.cancaozuo = false;
						Time.timeScale = 0.2f;
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", this.cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);
						Time.timeScale = 1;
						iTween.ValueTo (this.gameObject, iTween.Hash ("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);
				
						if (!Global.islevelOver) {
								Global.islevelOver = true;
					Victor v=((GameObject)Instantiate (Resources.Load ("UI/Victor"))).GetComponent<Victor>();
					// Money and experience come from Global.LevelOverGetMoney, are scaled by
					// rstxishu and are truncated to int. For example, with rstxishu at 0.75 a base
					// of 200 gives 150.
					int getMoney=(int)(Global.LevelOverGetMoney(250,78)*rstxishu);
					int getExp=(int)(Global.LevelOverGetMoney(150,108)*rstxishu);
					
					int averyexp=getExp;
					int jessiexp=getExp;
					int aaronexp=getExp;
					// Each hero with a recorded death keeps 80% of the experience, truncated, so
					// 150 becomes 120.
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
					// Five rolls from 0–9999 are made. Below 5 (0.05%) calls getoverItems(1,2),
					// 5–49 (0.45%) calls getoverItems(1,1), 50–499 (4.5%) calls getoverItems(1,0),
					// and the rest call nothing. nn is replaced rather than extended, so only the
					// last successful roll reaches v.init, and nn stays empty if no roll succeeds.
					List<int> nn=new List<int>();
					for(int i=0;i<5;i++)
					{
					int r=UnityEngine.Random.Range(0,10000);
					if(r<5)
					{
						nn=Global.getoverItems(1,2);
					}
					else if(r<50)
					{
						nn=Global.getoverItems(1,1);
					}
					else if(r<500)
					{
						nn=Global.getoverItems(1,0);
					}
					}
					v.init(averyexp,jessiexp,aaronexp,getMoney,nn);
				}		
						
						
				} else {
						StartCoroutine ("levelOver");
				}
		}

	/// <summary>
	/// Named as the onUpdate callback in the iTween.ValueTo calls. iTween passes in each
	/// interpolated value, which becomes the camera's field of view.
	/// </summary>
	void HPBar1Tweenb (float val)
	{
		cm.cam.fieldOfView = val;
	}
}
