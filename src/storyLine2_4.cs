/*
 * Runs one level: Start resets the shared Global lists and places the three heroes. It also places
 * twelve temples handed to TeamEnum.C, plus farms and temples whose optional copies lower the
 * reward factor rstxishu. Three coroutines then run side by side: timeline raises
 * Global.Daomi[TeamEnum.C] in stages, retunes every BuildTempleAI and starts the looping enemy
 * spawners; gameTime stops the spawners and timeline after gametime seconds; CheckDeath polls for
 * the loss of all heroes. Whichever of timeline or gameTime ends first sets chubinflish and starts
 * levelOver, which waits for Global.enemy to empty before showing the win screen.
 * Global.islevelOver lets only one of the win or lose screens appear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyLine2_4 : MonoBehaviour {
	public string NowLevel;
	public CameraScript cm;
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;
	public GameObject Temple;
	public GameObject Farm;
	
	private TBPan tbpan;
	public List<BoxCollider> RallyPoint;
	private AI enAi;
	public GameObject EN1;
	public GameObject EN2;
	public GameObject EN3;
	public GameObject EN1boss2;
	public GameObject EN4;
	public GameObject EN5;
	private List<AI> EN5s = new List<AI>();
	private List<AI> EN3s = new List<AI>();
	private List<AI> EN2s = new List<AI>();
	private List<AI> EN1s = new List<AI>();
	private List<AI> EN4s = new List<AI>();
	private List<AI> EN1boss2s = new List<AI>();
	private GlobaAI globAI;
	/// <summary>
	/// Snapshot of the BuildTempleAI components taken 21 seconds into timeline; temples created
	/// after that moment are not retuned by the later phases.
	/// </summary>
	private BuildTempleAI[] temAI;
	/// <summary>
	/// Set by whichever of timeline or gameTime finishes first; levelOver declares victory only
	/// while it is true, and gameTime checks it so levelOver is not started twice.
	/// </summary>
	public bool chubinflish;
	/// <summary>
	/// Seconds until gameTime ends all spawning, rolled in Start as 260–319 and also handed to
	/// GlobaAI.AttackTime.
	/// </summary>
	private int gametime;
	private Vector3 ramdve3;
	/// <summary>
	/// Reward multiplier used in levelOver; starts at 1, each optional farm takes 0.05 and the
	/// optional temple 0.15, and each high Daomi roll in timeline adds 0.05, so it ends between
	/// 0.65 and 1.15.
	/// </summary>
	private float rstxishu = 1;
	private EN1Boss2Script ensbs2;

	void Awake() {
		// Set in Awake so cm exists before Start runs and before the field-of-view tweens in
		// CheckDeath and levelOver use cm.cam.
		cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
		cm.transform.position = new Vector3(64.86423f, 75, -26.63701f);
	}

	// Use this for initialization
	void Start () {
		// Shared Global collections from an earlier level are emptied before anything spawns and
		// registers itself; the scene's RallyPoint list then replaces the cleared one.
		Global.Team = TeamEnum.A;
		Global.builds.Clear();
		Global.enemy.Clear();
		Global.myteam.Clear();
		Global.RallyPoint.Clear();
		Global.RallyPoint = RallyPoint;
		Global.NowLevel = NowLevel;

		// The hero fields are overwritten with the scene copies, so CheckDeath reads the HP of the
		// live instances rather than the prefabs.
		GameObject avgo = (GameObject)Instantiate(Avery.gameObject, new Vector3(67.44991f,16.78122f,48.70098f), Quaternion.identity);
		Avery = avgo.GetComponent<CharecterBaseScript>();

		GameObject jego = (GameObject)Instantiate(Jessie.gameObject, new Vector3(60.18078f, 16.47916f, 49.49622f), Quaternion.identity);
		Jessie = jego.GetComponent<CharecterBaseScript>();
		
		GameObject aaggo = (GameObject)Instantiate(Aaron.gameObject, new Vector3(62.72617f, 16.9346f, 52.95323f),Quaternion.identity);
		Aaron = aaggo.GetComponent<CharecterBaseScript>();

		globAI = GetComponent<GlobaAI>();
		// Integer Random.Range excludes its upper bound, so jubiTime is 60–79 and gametime
		// 260–319.
		globAI.jubiTime = Random.Range(60, 80);
		gametime = Random.Range(260, 320);
		globAI.AttackTime = gametime;

		// Twelve temples in two groups of six, with x from -120 to -84 and from 211 to 247; each
		// gets preown TeamEnum.C before Occupying() runs, and addEnemy spawns near the same two x
		// bands.
		GameObject tem = (GameObject) Instantiate(Temple, new Vector3(-120.0309f, 6.905352f, 56.41795f),Quaternion.identity);
		bulidScript templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(-101.5214f, 6.905352f, 56.41795f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(-84.26424f, 6.905352f, 56.41795f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(-120.0309f, 6.905352f, 35.58377f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(-101.5214f, 6.905352f, 35.58377f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(-84.26424f, 6.905352f, 35.58377f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(211.4475f, 6.905352f, 56.41795f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(229.957f, 6.905352f, 56.41795f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(247.2142f, 6.905352f, 56.41795f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(211.4475f, 6.905352f, 31.69214f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(229.957f, 6.905352f, 31.69214f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();

		tem = (GameObject) Instantiate(Temple, new Vector3(247.2142f, 6.905352f, 31.69214f),Quaternion.identity);
		templebudl = (bulidScript)tem.GetComponent("bulidScript");
		templebudl.preown = TeamEnum.C;
		templebudl.Occupying();
		
		// Started by name so that gameTime can stop timeline with StopCoroutine using the same
		// string.
		StartCoroutine ("timeline");
		StartCoroutine("gameTime");
		StartCoroutine("CheckDeath");

		Instantiate(Farm,new Vector3(55.00657f, 13.10965f, 63.75888f),Quaternion.identity);
		Instantiate(Farm,new Vector3(55.24371f, 13.10965f, 72.31412f),Quaternion.identity);
		Instantiate(Farm,new Vector3(59.34055f, 13.10965f, 68.04592f),Quaternion.identity);
		Instantiate(Farm,new Vector3(63.61443f, 13.10965f, 72.31412f),Quaternion.identity);
		Instantiate(Farm,new Vector3(63.46348f, 13.10965f, 63.75888f),Quaternion.identity);
		Instantiate(Farm,new Vector3(67.87883f, 13.10965f, 68.12064f),Quaternion.identity);
		Instantiate(Farm,new Vector3(72.38554f, 13.10965f, 72.0928f),Quaternion.identity);
		Instantiate(Farm,new Vector3(72.03294f, 13.10965f, 63.62621f),Quaternion.identity);
		Instantiate(Farm,new Vector3(76.2905f, 13.10965f, 59.32425f),Quaternion.identity);
		Instantiate(Farm,new Vector3(76.41033f, 13.10965f, 67.86514f),Quaternion.identity);

		// Each of these four farms appears with chance 4 in 10, since Random.Range(0, 10) yields
		// 0–9; every one that appears lowers rstxishu by 0.05.
		if (Random.Range(0, 10) < 4) {
			Instantiate(Farm,new Vector3(59.70059f, 13.10965f, 76.83926f),Quaternion.identity);
			rstxishu -= 0.05f;
		}

		if (Random.Range(0, 10) < 4) {
			Instantiate(Farm,new Vector3(68.12943f, 13.10965f, 76.4884f),Quaternion.identity);
			rstxishu -= 0.05f;
		}

		if (Random.Range(0, 10) < 4) {
			Instantiate(Farm,new Vector3(76.89988f, 13.10965f, 76.32751f),Quaternion.identity);
			rstxishu -= 0.05f;
		}

		if (Random.Range(0, 10) < 4) {
			Instantiate(Farm,new Vector3(67.76362f, 13.10965f, 59.52029f),Quaternion.identity);
			rstxishu -= 0.05f;
		}

		Instantiate(Temple, new Vector3(53.73924f, 13.07368f, 52.42425f), Quaternion.identity);

		// A 70% chance of a second temple, costing 0.15 of the reward factor; two extra farms plus
		// this temple leave rstxishu at 0.75.
		if (Random.Range(0, 10) < 7) {
			Instantiate(Temple, new Vector3(72.75455f, 13.07368f, 54.42022f), Quaternion.identity);
			rstxishu -= 0.15f;
		}

		chubinflish = false;
	}

	/// <summary>
	/// After gametime seconds every spawner and the timeline are stopped; if the timeline had not
	/// finished yet, chubinflish is set and the level-over check is started here instead.
	/// </summary>
	IEnumerator gameTime() {
		// timeline needs between 21+50+30+120 = 221 and 21+69+57+120 = 267 seconds, so it may
		// finish first or, when running past 260, be cut off here.
		yield return new WaitForSeconds(gametime);
		StopCoroutine("addEN1");
		StopCoroutine("addEN2");
		StopCoroutine("addEN3");
		StopCoroutine("addEN4");
		StopCoroutine("addEN5");
		StopCoroutine("En1Boss2");
		StopCoroutine("timeline");
		if (!chubinflish) {
			chubinflish = true;
			StartCoroutine("levelOver");
		}
	}

	IEnumerator timeline() {
		// Rolled as 200–299 now but only written to Global.Daomi after the first 21-second wait.
		int daomi = Random.Range(200, 300);
		yield return new WaitForSeconds(21);
		
		temAI = (BuildTempleAI[])FindObjectsOfType (typeof(BuildTempleAI));
		
		foreach (BuildTempleAI aaa in temAI) {
			if(aaa != null) {
				// First phase: every temple AI gets large negative lengqueCavalry and
				// lengquehammer values; the null check skips those destroyed since the search.
				aaa.lengqueCavalry = -10099;
				aaa.lengquehammer = -99999;
			}
		}

		Global.Daomi[TeamEnum.C] = daomi;

		// After 50–69 more seconds the first spawner starts, Daomi for TeamEnum.C rises to
		// 300–449, and the temples get second-phase values.
		yield return new WaitForSeconds(Random.Range(50, 70));
		StartCoroutine("addEN1");

		Global.Daomi[TeamEnum.C] = Random.Range(300, 450);

		foreach (BuildTempleAI aaa in temAI) {
			if(aaa != null) {
				aaa.lengqueFlag = -9999;
				aaa.lengqueCavalry = 100;
				aaa.lengquehammer = -99999;
			}
		}
		
		yield return new WaitForSeconds(Random.Range(10, 20));
		StartCoroutine ("addEN2");

		yield return new WaitForSeconds(Random.Range(10, 20));
		StartCoroutine ("addEN3");

		yield return new WaitForSeconds(Random.Range(10, 20));
		StartCoroutine ("addEN4");
		StartCoroutine ("addEN5");
		StartCoroutine ("En1Boss2");

		// Daomi then rises in three steps a minute apart: 400–599, 500–699 and 700–899; a roll in
		// the upper half of its step adds 0.05 to rstxishu, so 650 in the second step adds it and
		// 599 does not.
		int dm = Random.Range(400, 600);
		if (dm >= 500) {
			rstxishu += 0.05f;
		}
		Global.Daomi[TeamEnum.C] = dm;

		foreach (BuildTempleAI aaa in temAI) {
			if(aaa != null) {
				aaa.lengqueFlag = 10;
				aaa.lengqueCavalry = 0;
				aaa.lengquehammer = 0;
			}
		}

		yield return new WaitForSeconds(60);
		dm = Random.Range(500, 700);
		if (dm >= 600) {
			rstxishu += 0.05f;
		}
		Global.Daomi[TeamEnum.C] = dm;

		yield return new WaitForSeconds(60);
		dm = Random.Range(700, 900);
		if (dm >= 800) {
			rstxishu += 0.05f;
		}
		Global.Daomi[TeamEnum.C] = dm;

		// Reaching here means timeline beat gameTime; the spawners keep running until gameTime
		// stops them, and chubinflish keeps gameTime from starting levelOver again.
		chubinflish = true;
		StartCoroutine("levelOver");
	}

	/// <summary>
	/// Each spawner loops forever, adding one enemy per random interval (7–12 s here), and ends
	/// only through StopCoroutine in gameTime.
	/// </summary>
	IEnumerator addEN1() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(7f, 12f));
			addEnemy(EN1);
		}
	}

	IEnumerator addEN2() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(18f, 28f));
			addEnemy(EN2);
		}
	}

	IEnumerator addEN3() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(25f, 40f));
			addEnemy(EN3);
		}
	}

	IEnumerator addEN4() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(25f, 40f));
			addEnemy(EN4);
		}
	}

	IEnumerator addEN5() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(25f, 30f));
			addEnemy(EN5);
		}
	}

	IEnumerator En1Boss2() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(40f, 55f));
			addEnemy(EN1boss2);
		}
	}

	/// <summary>
	/// Picks one of two spawn areas with equal odds, x 209–249 or -127 to -80, with z 6–24 at a
	/// fixed height; it then instantiates the prefab, rolls its level with Global.getRandomLv(15)
	/// and orders its AI to attack.
	/// </summary>
	void addEnemy(GameObject eny) {
		if(Random.Range(0,2) == 0){
			ramdve3 = new Vector3(Random.Range(209f,249f), 11.7217f, Random.Range(6f,24f));
		}else{
			ramdve3 = new Vector3(Random.Range(-127f,-80f), 11.7217f, Random.Range(6f,24f));
		}
		GameObject endg = (GameObject)Instantiate(eny, ramdve3, Quaternion.identity);
		CharecterBaseScript enx = endg.GetComponent<CharecterBaseScript>();
		enx.Lv = Global.getRandomLv(15);
		enx.NavAge.walkableMask = 12;

		// Spawned copies of the EN1Boss2 character have isboss cleared on their EN1Boss2Script.
		if(enx.Chartcer == CharecterEnum.EN1Boss2) {
			ensbs2 = endg.GetComponent<EN1Boss2Script>();
			ensbs2.isboss = false;
		}

		AI enAI = (AI)enx.GetComponent("AI");
		enAI.GoAttack(true);
	}

	/// <summary>
	/// Polls every 0.01 s by restarting itself until all three heroes are at zero HP or below; a
	/// single surviving hero keeps it polling.
	/// </summary>
	IEnumerator CheckDeath() {
		yield return new WaitForSeconds(0.01f);
		if(Avery.HPValue <= 0.0f && Jessie.HPValue <= 0.0f && Aaron.HPValue <= 0.0f) {
						Global.iszhanting = true;
						Global.cancaozuo = false;

						foreach (CharecterBaseScript ttt in Global.myteam) {
							if (ttt != null) {
								// Every remaining team member is hit for 99999 physical damage.
								ttt.behit (99999f, null, null, Resist.Physical);
							}
						}
						
						// Time runs at a fifth of normal speed while the view narrows to 10
						// through HPBar1Tweenb; WaitForSeconds uses scaled time, so this 0.6 s
						// wait lasts about 3 real seconds.
						Time.timeScale = 0.2f; 
						
						iTween.ValueTo (gameObject, iTween.Hash ("from", cm.cam.fieldOfView, "to", 10f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);
						Time.timeScale = 1;
						
						iTween.ValueTo (gameObject, iTween.Hash ("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);

						// Global.islevelOver is shared with levelOver, so only the first of the
						// two to get here spawns its screen.
						if (!Global.islevelOver) {
								Global.islevelOver = true;
				
								Instantiate (Resources.Load ("UI/Lose"));
						}
		} else {
			StartCoroutine("CheckDeath");
		}
	}
	
	IEnumerator levelOver() {
		yield return new WaitForSeconds (0.01f);
		int most = 0;
		// Loops only to learn whether Global.enemy holds anything, stopping at the first entry;
		// victory waits until it is empty and chubinflish is set.
		foreach (CharecterBaseScript ttt in Global.enemy) {
						most ++;
						break;
				}
		if (most == 0 && chubinflish) {
						foreach (CharecterBaseScript ttt in Global.enemy) {
								ttt.behit (99999f, null, null, Resist.Physical);
						}
						
						Global.iszhanting = true;
						Global.cancaozuo = false;
						Time.timeScale = 0.2f;
						
						iTween.ValueTo (gameObject, iTween.Hash ("from", cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);
						Time.timeScale = 1;
						
						iTween.ValueTo (gameObject, iTween.Hash ("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
						yield return new WaitForSeconds (0.6f);
						if (!Global.islevelOver) {
								Global.islevelOver = true;
								Victor v = ((GameObject)Instantiate (Resources.Load ("UI/Victor"))).GetComponent<Victor> ();

								// Money and experience scale with rstxishu and are truncated to
								// int; with rstxishu 0.75 and a base of 200 experience, getExp is
								// 150.
								int getMoney = (int)(Global.LevelOverGetMoney(250, 98) * rstxishu); 
								int getExp = (int)(Global.LevelOverGetMoney(150, 108) * rstxishu); 
								
								int averyexp = getExp;
								int jessiexp = getExp;
								int aaronexp = getExp;
								// A hero with a death count above zero gets 80% of the experience,
								// truncated, so 150 becomes 120.
								if(Global.AveryDeath > 0) {
									averyexp = (int)(averyexp * 0.8);
								}
								
								if(Global.JessieDeath > 0) {
									jessiexp = (int)(jessiexp * 0.8);
								}
								
								if(Global.AaronDeath > 0) {
									aaronexp =  (int)(aaronexp * 0.8);
								}
								
								List<int> nn = new List<int>();
								int i = 0;
								// Five rolls in 0–9999: r below 5 calls getoverItems(1, 2), 5–49
								// (r/10 under 5) uses 1, and 50–499 (r/10 under 50) uses 0; 500
								// and up draws nothing, and nn holds the list from the last roll
								// that drew.
								while(i < 5) {
									int r = Random.Range(0, 10000);
									if(r < 5) {
										nn = Global.getoverItems(1, 2);
									}else if(r/10 < 5) {
										nn = Global.getoverItems(1, 1);
									}else if(r/10 < 50) {
										nn = Global.getoverItems(1, 0);
									}
									i++;
								}
								
								v.init (averyexp,jessiexp,aaronexp, getMoney, nn);
						}
		} else {
			// Not finished yet, so it checks again 0.01 s later.
			StartCoroutine("levelOver");
		}
	}
	
	/// <summary>
	/// Named in the iTween onUpdate hashes; iTween calls it on this gameObject with each
	/// interpolated value, which becomes the camera's field of view.
	/// </summary>
	void HPBar1Tweenb(float val) {
		cm.cam.fieldOfView = val;
	}
}
