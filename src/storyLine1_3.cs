/*
 * Sets up one story level and then watches it until it is won or lost. Awake fills the spawn-point
 * table and moves the camera; Start resets the shared Global state, spawns the three heroes, farms
 * and temples, and records every building. It then spawns monsters by Global.pinjunLevel and
 * Global.LevelUnlock, with random extras that each raise the reward multiplier rstxishu. Start
 * finally launches the levelOver coroutine, which re-checks the win and lose conditions every 0.1
 * seconds. At the end it plays a slow-motion camera zoom and shows the Victor or Lose UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class storyLine1_3 : MonoBehaviour {

	public string NowLevel;

	public CameraScript cm;
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;
	public GameObject en1;
	public GameObject en2;
	public GameObject EN1boss2;
	public GameObject EN4;
	public GameObject EN5;
	public GameObject Temple;
	public GameObject Farm;
	public GameObject shoushi1;


	/// <summary>
	/// Each list holds the AI of the matching optional unit type as it is spawned in Start.
	/// </summary>
	List<AI> EN5s = new List<AI>();
	List<AI> EN1sBoss2 = new List<AI>();
	List<AI> EN4s = new List<AI>();

	AI enAi;
	GlobaAI globAI;
	public List<BoxCollider> RallyPoint;
	
	/// <summary>
	/// Reward multiplier, starting at 1, for money and experience; each random extra farm or enemy
	/// in Start nudges it up or down.
	/// </summary>
	float rstxishu = 1f;

	/// <summary>
	/// Only indices 0 to 27 are filled in Awake, so spawn code must not read index 28 or 29 unless
	/// they are set first.
	/// </summary>
	public Vector3[] MonsterPiont = new Vector3[30];


	void Awake(){

		MonsterPiont[0] = new Vector3 (45.24104f, 4f,-2.007611f);
		MonsterPiont[1] = new Vector3 (12.36503f, 4f,49.96866f);
		MonsterPiont[2] = new Vector3 (7.926286f, 4f,-26.23148f);
		MonsterPiont[3] = new Vector3 (-0.354407f, 4f, -26.23148f);
		MonsterPiont[4] = new Vector3 (3.682476f, 4f,-22.7001f);
		MonsterPiont[5] = new Vector3 (14.1265f, 4f,-20.79716f);
		MonsterPiont[6] = new Vector3(50.93826f, 4f, 9.183164f);
		MonsterPiont[7] = new Vector3(46.01962f, 4f, 14.92185f);
		MonsterPiont[8] = new Vector3(52.12219f, 4f, 17.35015f);
		MonsterPiont[9] = new Vector3(48.09235f, 4f, 21.69379f);
		MonsterPiont[10] = new Vector3(43.46144f, 4f, 25.37051f);
		MonsterPiont[11] = new Vector3(15.39839f, 4f, 45.47874f);
		MonsterPiont[12] = new Vector3(9.468919f, 4f, 53.16547f);
		MonsterPiont[13] = new Vector3(2.534814f, 4f, 52.29966f);
		MonsterPiont[14] = new Vector3(11.80182f, 4f, -16.01554f);
		MonsterPiont[15] = new Vector3(44.44851f, 4f, 9.112443f);
		MonsterPiont[16] = new Vector3(40.17606f, 4f, 14.47746f);
		MonsterPiont[17] = new Vector3(6.720484f, 4f, 41.99593f);
		MonsterPiont[18] = new Vector3(5.01504f, 4f, 48.03829f);
		MonsterPiont[19] = new Vector3(32.84739f, 4f, 2.713925f);
		MonsterPiont[20] = new Vector3(43.01361f, 4f, 20.62968f);
		MonsterPiont[21] = new Vector3(48.27671f, 4f, 17.55725f);
		MonsterPiont[22] = new Vector3(40.17606f, 4f, 20.55894f);
		MonsterPiont[23] = new Vector3(0.9681631f, 4f, 45.47337f);
		MonsterPiont[24] = new Vector3(6.831298f, 4f, -17.20446f);
		MonsterPiont[25] = new Vector3(37.49917f, 4f,25.95482f);
		MonsterPiont[26] = new Vector3(1.253084f, 4f, -19.03136f);
		MonsterPiont[27] = new Vector3(-0.9553133f, 4f, 50.17601f);
		
		// Awake runs before Start and before levelOver, so cm is ready when the zoom tweens read
		// cm.cam.
		cm = GameObject.Find ("MainCamera").GetComponent<CameraScript> ();
		//默认视角
		cm.transform.position = new Vector3 (-30.633940f, 65.0f, -60.49290f);

	}

	void Start () {
		// All four team entries are zeroed and the Global collections are cleared, because these
		// statics would otherwise keep values from the previous level.
		Global.Team = TeamEnum.A ;
		Global.Daomi[TeamEnum.A] = 0;
		Global.Daomi[TeamEnum.B] = 0;
		Global.Daomi[TeamEnum.C] = 0;
		Global.Daomi[TeamEnum.D] = 0;

		//全局建筑清楚
		Global.builds.Clear();
		Global.enemy.Clear();
		Global.myteam.Clear();
		Global.RallyPoint.Clear();
		// The cleared list is then swapped for this scene's own rally colliders.
		Global.RallyPoint = RallyPoint;

		Global.NowLevel = NowLevel;
		globAI = GetComponent<GlobaAI>();
		// Random.Range with int arguments excludes the upper bound, so jubiTime is 50 to 69 and
		// AttackTime is 220 to 259.
		globAI.jubiTime =  Random.Range(50,70);
		globAI.AttackTime = Random.Range(220,260);
		
		// The prefab field is replaced by the spawned instance's component, so the HP checks in
		// levelOver read the living heroes and not the prefabs.
		GameObject t = (GameObject)Instantiate(Avery.gameObject, new Vector3(-29.56327f, 3.25f, 15.87731f), Quaternion.identity) as GameObject;
		Avery = t.GetComponent<CharecterBaseScript>();
		GameObject t2 =  (GameObject)Instantiate(Jessie.gameObject, new Vector3(-34.66994f, 3.25f, 18.50167f), Quaternion.identity) as GameObject;
		Jessie = t2.GetComponent<CharecterBaseScript>();
		GameObject t3 =  (GameObject)Instantiate(Aaron.gameObject, new Vector3(-27.08635f, 3.25f, 21.40436f), Quaternion.identity) as GameObject;
		Aaron = t3.GetComponent<CharecterBaseScript>();


		
		Instantiate(Farm, new Vector3(-38.52080f, 0.0f, 5.463274f), Quaternion.identity);
		Instantiate(Farm, new Vector3(-38.07114f, 0.0f, 14.36788f), Quaternion.identity);
		Instantiate(Farm, new Vector3(-33.65163f, 0.0f, 9.750475f), Quaternion.identity);
		Instantiate(Farm, new Vector3(-29.11312f, 0.0f, 5.072604f), Quaternion.identity);
		// There is a 4 in 10 chance of an extra farm, which lowers rstxishu by 0.02; the two later
		// 2 in 6 farms each raise it by 0.02.
		if(Random.Range(0,10)<4){
			Instantiate(Farm, new Vector3(-28.92126f, 0.0f, 14.14714f), Quaternion.identity);
			rstxishu -= 0.02f;
		}
		Instantiate(Farm, new Vector3(0.5791155f, 0.0f, -21.48711f), Quaternion.identity);
		Instantiate(Farm, new Vector3(5.010639f, 0.0f, -25.99326f), Quaternion.identity);
		Instantiate(Farm, new Vector3(48.11059f, 0.0f, 11.83931f), Quaternion.identity);
		// A pinjunLevel of 4 or 5 adds one farm here, and 6 or more adds both.
		if(Global.pinjunLevel>3){
			Instantiate(Farm, new Vector3(54.79655f, 0.0f, 14.06004f), Quaternion.identity);
		}
		if(Global.pinjunLevel>5){
			Instantiate(Farm, new Vector3(50.41643f, 0.0f, 18.54546f), Quaternion.identity);
		}
		Instantiate(Farm, new Vector3(13.11293f, 0.0f, 45.14246f), Quaternion.identity);
		Instantiate(Farm, new Vector3(8.955272f, 0.0f, 49.98468f), Quaternion.identity);
		Instantiate(Farm, new Vector3(4.355552f, 0.0f, 45.43167f), Quaternion.identity);
		if(Random.Range(0,6)<2){
			Instantiate(Farm, new Vector3(7.568944f, 0.0f, -19.26879f), Quaternion.identity);
			rstxishu += 0.02f;
		}
		if(Random.Range(0,6)<2){
			Instantiate(Farm, new Vector3(8.59355f, 0.0f, 40.78692f), Quaternion.identity);
			rstxishu += 0.02f;
		}
		
		Instantiate(Temple, new Vector3(-32.92499f, 0.000124f, 22.25035f), Quaternion.identity);
		Instantiate(Temple, new Vector3(45.22063f, 0.0001239777f, 0.5772502f), Quaternion.identity);

		// Every collider within 3000 units on the layer selected by mask 8192 is recorded as a
		// building, so this must run after all Farm and Temple instances exist.
		Collider[] test = Physics.OverlapSphere(new Vector3(0,50f,0) , 3000f , 8192);
		foreach(Collider k in test){
			Global.builds.Add(k.gameObject);
		}

		CharecterBaseScript d = ((GameObject)Instantiate (Global.Monsters[0], MonsterPiont[0], Quaternion.identity)).GetComponent<CharecterBaseScript>();
		d.Lv = Global.getRandomLv(15);
		enAi = d.GetComponent<AI>();
		// The monster at point 0 always starts occupying; the one at point 1 does so only on a 2
		// in 10 roll, which adds 0.1 to rstxishu; the one at point 2 never does.
		enAi.GoOccupy(true,BulidingEnum.None,false);

		d = ((GameObject)Instantiate (Global.Monsters[0], MonsterPiont[1], Quaternion.identity)).GetComponent<CharecterBaseScript>();
		d.Lv = Global.getRandomLv(15);
		if(Random.Range(0,10)<2){
			enAi = d.GetComponent<AI>();
			enAi.GoOccupy(true,BulidingEnum.None,false);
			rstxishu += 0.1f;
		}
		
		d = ((GameObject)Instantiate (Global.Monsters[0], MonsterPiont[2], Quaternion.identity)).GetComponent<CharecterBaseScript>();
		d.Lv = Global.getRandomLv(15);
		// The tiers are cumulative: 4 or less fills points 3 to 13 with Monsters[0] and 14 to 18
		// with Monsters[1]; 7 or less also puts Monsters[2] on points 19 and 20; 20 or less adds
		// two 40 percent extras. A level above 20 matches no branch, so only the first three
		// monsters spawn.
		if(Global.pinjunLevel<=4){
			for(int i=3;i<14;i++){
				d = ((GameObject)Instantiate (Global.Monsters[0], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
			for(int i=14;i<19;i++){
				d = ((GameObject)Instantiate (Global.Monsters[1], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
		}else if(Global.pinjunLevel<=7){
			for(int i=3;i<14;i++){
				d = ((GameObject)Instantiate (Global.Monsters[0], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
			for(int i=14;i<19;i++){
				d = ((GameObject)Instantiate (Global.Monsters[1], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
			for(int i=19;i<21;i++){
				d = ((GameObject)Instantiate (Global.Monsters[2], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
		}else if(Global.pinjunLevel<=20){
			for(int i=3;i<14;i++){
				d = ((GameObject)Instantiate (Global.Monsters[0], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
			for(int i=14;i<19;i++){
				d = ((GameObject)Instantiate (Global.Monsters[1], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
			for(int i=19;i<21;i++){
				d = ((GameObject)Instantiate (Global.Monsters[2], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
			}
			if(Random.Range(0,10)<4){
				d = ((GameObject)Instantiate (Global.Monsters[1], MonsterPiont[22], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
				rstxishu += 0.02f;
			}
			if(Random.Range(0,10)<4){
				d = ((GameObject)Instantiate (Global.Monsters[2], MonsterPiont[25], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
				rstxishu += 0.03f;
			}
		}


		// From LevelUnlock 3 onward, one EN5 and one EN4 always spawn, each type can gain up to
		// two more at 40 percent each, and a boss spawns at 40 percent.
		if(Global.LevelUnlock>=3){
			d = ((GameObject)Instantiate (EN5, new Vector3(39.9284f, 3.25f, 15.59659f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			d.Lv = Global.getRandomLv(15);
			enAi = d.GetComponent<AI>();
			EN5s.Add(enAi);
			if(Random.Range(0,10)<4){
				d = ((GameObject)Instantiate (EN5, new Vector3(43.00016f, 3.25f, 8.113522f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
				enAi = d.GetComponent<AI>();
				EN5s.Add(enAi);
			}
			if(Random.Range(0,10)<4){
				d = ((GameObject)Instantiate (EN5, new Vector3(35.81199f, 3.25f, 19.62233f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
				enAi = d.GetComponent<AI>();
				EN5s.Add(enAi);
				rstxishu += 0.1f;
			}
			if(Random.Range(0,10)<4){
				d = ((GameObject)Instantiate (EN1boss2, new Vector3(33.57299f, 3.590815f, 22.35732f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
				enAi = d.GetComponent<AI>();
				EN1sBoss2.Add(enAi);
				rstxishu += 0.08f;
			}
			d = ((GameObject)Instantiate (EN4, new Vector3(12.88477f, 3.25f, 50.39188f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			d.Lv = Global.getRandomLv(15);
			enAi = d.GetComponent<AI>();
			EN4s.Add(enAi);
			if(Random.Range(0,10)<4){
				d = ((GameObject)Instantiate (EN4, new Vector3(40.08412f, 3.25f, 20.81912f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
				enAi = d.GetComponent<AI>();
				EN4s.Add(enAi);
			}
			if(Random.Range(0,10)<4){
				d = ((GameObject)Instantiate (EN4, new Vector3(52.81749f, 3.25f, 15.75523f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
				d.Lv = Global.getRandomLv(15);
				enAi = d.GetComponent<AI>();
				EN4s.Add(enAi);
				rstxishu += 0.1f;
			}
		}
		
		
		// The coroutine is started by name, which is also how it restarts itself at the end of
		// levelOver.
		StartCoroutine ("levelOver");
	}

	/// <summary>
	/// The first wait also gives the enemies spawned in Start a frame to appear in Global.enemy
	/// before the first check.
	/// </summary>
	IEnumerator levelOver(){
		yield return new WaitForSeconds (0.1f);
		int most = 0;
		// most only records whether any enemy is not a Swordsman, HammerThrower or Cavalry; the
		// loop stops at the first one. An empty enemy list counts as a win.
		foreach (CharecterBaseScript ttt in Global.enemy) {
			if(ttt.Chartcer != CharecterEnum.Swordsman
			   && ttt.Chartcer != CharecterEnum.HammerThrower
			   && ttt.Chartcer != CharecterEnum.Cavalry){
				most++;
				break;
			}
		}

		if (most == 0) {
			Global.iszhanting = true;
			foreach(CharecterBaseScript ttt in Global.enemy){
				// The 99999 damage finishes off the remaining enemies of the three listed kinds so
				// none stay standing on the victory screen.
				ttt.behit(99999f,null,null,Resist.Physical);
			}

			Global.cancaozuo = false;
			// WaitForSeconds runs on scaled time, so at a timeScale of 0.2 the 0.6 second wait
			// lasts about 3 real seconds.
			Time.timeScale = 0.2f;
			// iTween calls HPBar1Tweenb by its string name through onUpdate, so renaming that
			// method breaks the zoom without a compile error.
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10.0f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds (0.6f);
			Time.timeScale = 1f;
			iTween.ValueTo(gameObject, iTween.Hash("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds (0.6f);
			
			// The islevelOver flag keeps the result UI from being created more than once.
			if(!Global.islevelOver){
				Global.islevelOver = true;

				Victor v = ((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();

				// The cast truncates: a base of 300 with rstxishu at 1.12 gives 336.
				int getMoney = (int)(Global.LevelOverGetMoney(200,78) * rstxishu); 
				int getExp = (int)(Global.LevelOverGetMoney(120,90) * rstxishu);

				int averyexp = getExp ;
				int jessiexp = getExp ;
				int aaronexp = getExp ;
				
				if(Global.AveryDeath>0){
					// A hero with any recorded death gets 80 percent, truncated: 336 becomes 268.
					averyexp = (int)(averyexp*0.8);
				}
				if(Global.JessieDeath>0){
					jessiexp = (int)(jessiexp*0.8);
				}
				if(Global.AaronDeath>0){
					aaronexp = (int)(aaronexp*0.8);
				}

				List<int> nn = new List<int>();
				// Each of the five draws hits 2 chances in 10000 out of 10000 only when r is below
				// 100: below 5 gives one item of grade 2, below 10 one of grade 1, and below 100
				// one of grade 0. A later hit replaces the list, so only the last hit counts, and
				// with no hit nn stays empty.
				for(int i=0;i<5;i++){
					int r = Random.Range(0,10000);
					if(r<5){
						nn = Global.getoverItems(1,2);
					}else if(r<10){
						nn = Global.getoverItems(1,1);
					}else if(r<100){
						nn = Global.getoverItems(1,0);
					}
				}

				v.init(averyexp,jessiexp,aaronexp,getMoney,nn);
			}
		} else if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0) {
			Global.iszhanting = true;
			
			foreach(CharecterBaseScript ttt in Global.myteam){
				// This checks the GameObject of each member of myteam before the killing hit.
				if(ttt.gameObject != null){
					ttt.behit(99999f,null,null,Resist.Physical);
				}
			}
			
			Global.cancaozuo = false;
			Time.timeScale = 0.2f;
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10.0f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds (0.6f);
			Time.timeScale = 1f;
			iTween.ValueTo(gameObject, iTween.Hash("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds (0.6f);
			
			if(!Global.islevelOver){
				Global.islevelOver = true;
				
				Instantiate(Resources.Load("UI/Lose"));
			}
		} else {
			// When neither condition holds, a new instance of levelOver starts and this one ends,
			// so polling goes on every 0.1 seconds for as long as the level lasts.
			StartCoroutine("levelOver");
		}
	}
	
	/// <summary>
	/// Receives each tweened value and applies it directly as the camera's field of view.
	/// </summary>
	private void HPBar1Tweenb(float val){
		cm.cam.fieldOfView = val;
	}
}
