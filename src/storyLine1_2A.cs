/*
 * Runs this tutorial level. Awake fills the spawn points, and Start resets the shared Global
 * state, spawns the heroes, farms, temples and monsters according to Global.pinjunLevel, and
 * starts two polling coroutines. levelOver checks for a win or a loss and shows the result,
 * guarded by Global.islevelOver. The guide runs as a chain: CheckTakenTemple, then CheckPoint plus
 * a dialog whose callback step1 starts CheckYipian, then checkxuanzh. Each coroutine restarts
 * itself every 0.5s until its condition holds. Each optional spawn raises rstxishu, which scales
 * the final reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyLine1_2A : MonoBehaviour
{
	/// <summary>
	/// Copied into Global.NowLevel in Start.
	/// </summary>
	public string NowLevel;
	/// <summary>
	/// There are 30 slots, but Awake fills only 0 to 21, and Start reads no index above 21.
	/// </summary>
	public Vector3[] MonsterPiont = new Vector3[30];	//刷怪点
	public CameraScript cm;						//相机控制
	/// <summary>
	/// On entry these are prefabs; Start replaces each one with its spawned instance, whose HPValue
	/// levelOver reads.
	/// </summary>
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;
	/// <summary>
	/// Start appends both of these to Global.Monsters.
	/// </summary>
	public GameObject en1;
	public GameObject en2;
	/// <summary>
	/// Start shown once the temple is taken, and hidden again once that temple's RallyPoint is no
	/// longer zero.
	/// </summary>
	public GameObject shoushi1;
	public List<BoxCollider> RallyPoint;
	private AI enAi;
	/// <summary>
	/// Dialog prefab loaded from Resources "UI/DHK"; a fresh copy is instantiated for each guide
	/// line.
	/// </summary>
	private GameObject dhk;
	public GameObject Temple;
	public GameObject Farm;
	private GlobaAI globAI;
	/// <summary>
	/// Overwritten by CheckTakenTemple while it scans buildings; once the owned temple is found,
	/// this field keeps it for CheckPoint.
	/// </summary>
	public bulidScript bds;
	private GameObject[] buds;
	public Lv1_2shoushi2 shoushi2;
	/// <summary>
	/// Result of the last overlap test in CheckYipian; tpyipian holds the first idle member that
	/// passed, and once set it ends that polling.
	/// </summary>
	private Collider[] yipian;
	private GameObject tpyipian;

	/// <summary>
	/// Reward multiplier starting at 1.0. For example, one extra farm (+0.02) plus the occupying
	/// second monster (+0.1) gives 1.12.
	/// </summary>
	private float rstxishu = 1.0f;

	void Awake()
	{
		MonsterPiont[0] = new Vector3(44.77982f,4.0f,30.85496f);
		MonsterPiont[1] = new Vector3(35.58401f,4.0f,-15.57132f);
		
		MonsterPiont[2] = new Vector3(40.58001f,4.0f,-15.57132f);
		MonsterPiont[3] = new Vector3(31.91875f,4.0f,-10.17413f);
		MonsterPiont[4] = new Vector3(34.66594f,4.0f,-5.87889f);
		MonsterPiont[5] = new Vector3(39.50451f,4.0f,-8.764954f);
		MonsterPiont[6] = new Vector3(39.50451f,4.0f,38.92014f);
		MonsterPiont[7] = new Vector3(33.73844f,4.0f,39.80904f);
		
		MonsterPiont[8] = new Vector3(35.56624f,4.0f,31.3197f);
		MonsterPiont[9] = new Vector3(30.01623f,4.0f,36.68401f);
		MonsterPiont[10] = new Vector3(40.08515f,4.0f,33.9396f);
		MonsterPiont[11] = new Vector3(34.61734f,4.0f,43.68486f);
		MonsterPiont[12] = new Vector3(41.65585f,4.0f,43.29828f);
		MonsterPiont[13] = new Vector3(36.327f,4.0f,-10.46807f);
		MonsterPiont[14] = new Vector3(42.45493f,4.0f,-3.648525f);
		
		MonsterPiont[15] = new Vector3(45.23342f,4.0f,46.11383f);
		MonsterPiont[16] = new Vector3(41.74302f,4.0f,48.00113f);
		MonsterPiont[17] = new Vector3(44.19289f,4.0f,-11.29773f);
		MonsterPiont[18] = new Vector3(38.05399f,4.0f,-19.11974f);
		MonsterPiont[19] = new Vector3(44.82494f,4.0f,-17.07077f);
		MonsterPiont[20] = new Vector3(35.68951f,4.0f,35.89703f);
		MonsterPiont[21] = new Vector3(30.37241f,4.0f,41.4585f);
		
		// Start looks the camera up again and moves it to a different position.
		cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
		cm.transform.position = new Vector3(-32.56863f,65.0f,-63.63039f);
	}
	
	// Use this for initialization
	void Start()
	{
		Global.Monsters.Add(en1);
		Global.Monsters.Add(en2);
		
		// CheckTakenTemple uses this value, as a string, as the tag to search for.
		Global.Team = TeamEnum.A;

		//初始化道觅
		Global.Daomi[TeamEnum.A] = 0;
		Global.Daomi[TeamEnum.B] = 0;
		Global.Daomi[TeamEnum.C] = 0;
		Global.Daomi[TeamEnum.D] = 0;

		// Cleared before this level fills them. Global.RallyPoint is then replaced by this scene's
		// list.
		Global.builds.Clear();
		Global.enemy.Clear();
		Global.myteam.Clear();
		Global.RallyPoint.Clear();
		Global.NowLevel = NowLevel;
		Global.RallyPoint = RallyPoint;
		cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
		cm.transform.position = new Vector3(-35.06593f,65.0f,-40.52187f);
		globAI = GetComponent<GlobaAI>();
		// Integer Random.Range excludes the upper bound, so jubiTime is 50 to 69 and AttackTime is
		// 220 to 259.
		globAI.jubiTime = Random.Range(50,70);
		globAI.AttackTime = Random.Range(220,260);
		
		GameObject ava = (GameObject)Instantiate(Avery.gameObject, new Vector3(-31.09758f,3.25f,17.00834f), Quaternion.identity);
		Avery = ava.GetComponent<CharecterBaseScript>();
		GameObject jess = (GameObject)Instantiate(Jessie.gameObject, new Vector3(-37.74136f,3.25f,20.51196f), Quaternion.identity);
		Jessie = jess.GetComponent<CharecterBaseScript>();
		GameObject aaro = (GameObject)Instantiate(Aaron.gameObject, new Vector3(-35.01485f,3.25f,11.49189f), Quaternion.identity);
		Aaron = aaro.GetComponent<CharecterBaseScript>();

		//刷出农田
		Instantiate(Farm, new Vector3(-15.46682f,0.0f,-17.04407f), Quaternion.identity);
		Instantiate(Farm, new Vector3(-20.23725f,0.0f,-21.2141f), Quaternion.identity);
		Instantiate(Farm, new Vector3(-24.78024f,0.0f,-16.68431f), Quaternion.identity);
		Instantiate(Farm, new Vector3(40.21793f,0.0f,-10.11718f), Quaternion.identity);
		Instantiate(Farm, new Vector3(37.35562f,0.0f,45.25699f), Quaternion.identity);
		Instantiate(Farm, new Vector3(37.11916f,0.0f,36.59929f), Quaternion.identity);
		Instantiate(Farm, new Vector3(35.49374f,0.0f,-14.46148f), Quaternion.identity);
		Instantiate(Farm, new Vector3(-20.05606f,0.0f,-12.34001f),Quaternion.identity);

		// Values 0 or 1 out of 0 to 5 pass, a one-in-three chance.
		if (Random.Range(0, 6) < 2)
		{
			Instantiate(Farm, new Vector3(35.7738f,0.0f,-5.698671f), Quaternion.identity);
			rstxishu += 0.02f;
		}

		if (Random.Range(0, 6) < 2)
		{
			Instantiate(Farm, new Vector3(31.10474f,0.0f,-10.01931f), Quaternion.identity);
			rstxishu += 0.02f;
		}
		
		// Only at pinjunLevel 6 or more: a one-in-two chance and a one-in-six chance of two more
		// farms.
		if (Global.pinjunLevel >= 6)
		{
			if (Random.Range(0, 6) < 3)
			{
				Instantiate(Farm, new Vector3(41.89624f,0.0f,40.79087f), Quaternion.identity);
				rstxishu += 0.02f;
			}
			
			if (Random.Range(0, 6) < 1)
			{
				Instantiate(Farm, new Vector3(32.67464f,0.0f,41.01437f), Quaternion.identity);
				rstxishu += 0.02f;
			}
		}

		Instantiate(Temple, new Vector3(36.63034f,0.0001240000f,26.96607f), Quaternion.identity);
		Instantiate(Temple, new Vector3(-21.55961f,0.0001239777f,0.06450558f), Quaternion.identity);

		// Gathers every collider on layer 13 within 3000 units of (0,50,0) into Global.builds.
		Collider[] objs = Physics.OverlapSphere(new  Vector3(0,50,0),3000,1<<13);
		for(int i = 0; i < objs.Length; i++)
		{
			Global.builds.Add(objs[i].gameObject);
		}

		// The monster at point 0 is always sent to occupy, with a level from
		// Global.getRandomLv(15).
		CharecterBaseScript mon = ((GameObject)Instantiate(Global.Monsters[0], MonsterPiont[0], Quaternion.identity)).GetComponent<CharecterBaseScript>();
		mon.Lv = Global.getRandomLv(15);
		enAi = mon.GetComponent<AI>();
		enAi.GoOccupy(true, BulidingEnum.None, false);
		
		mon = ((GameObject)Instantiate(Global.Monsters[0], MonsterPiont[1], Quaternion.identity)).GetComponent<CharecterBaseScript>();
		mon.Lv = Global.getRandomLv(15);
		// A two-in-ten chance that the monster at point 1 also occupies, which adds 0.1 to the
		// reward multiplier.
		if (Random.Range(0, 10) < 2)
		{
			enAi = mon.GetComponent<AI>();
			enAi.GoOccupy(true, BulidingEnum.None, false);
			rstxishu += 0.1f;
		}

		// Tiers by pinjunLevel: up to 5 uses points 2 to 14; up to 8 adds 15 to 17 with
		// Monsters[2]; up to 20 also adds four 40% spawns at 18 to 21 (+0.03 each). Above 20 only
		// the first two monsters appear.
		if (Global.pinjunLevel <= 5)
		{
			for (int i = 2; i < 10; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[0], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}
			
			if (Random.Range(0, 10) < 4)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[1], MonsterPiont[10], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
				rstxishu += 0.02f;
			}

			for (int i = 11; i < 15; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[1], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}
		}
		else if (Global.pinjunLevel <= 8)
		{
			for (int i = 2; i < 10; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[0], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}
			
			if (Random.Range(0, 10) < 4)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[1], MonsterPiont[10], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
				rstxishu += 0.02f;
			}

			for (int i = 11; i < 15; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[1], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}

			for (int i = 15; i < 18; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[2], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}
		}
		else if (Global.pinjunLevel <= 20)
		{
			for (int i = 2; i < 10; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[0], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}
			
			if (Random.Range(0, 10) < 4)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[1], MonsterPiont[10], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
				rstxishu += 0.02f;
			}

			for (int i = 11; i < 15; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[1], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}

			for (int i = 15; i < 18; i++)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[2], MonsterPiont[i], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
			}
			
			if (Random.Range(0, 10) < 4)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[2], MonsterPiont[18], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
				rstxishu += 0.03f;
			}

			if (Random.Range(0, 10) < 4)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[2], MonsterPiont[19], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
				rstxishu += 0.03f;
			}

			if (Random.Range(0, 10) < 4)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[2], MonsterPiont[20], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
				rstxishu += 0.03f;
			}

			if (Random.Range(0, 10) < 4)
			{
				mon = ((GameObject)Instantiate(Global.Monsters[2], MonsterPiont[21], Quaternion.identity)).GetComponent<CharecterBaseScript>();
				mon.Lv = Global.getRandomLv(15);
				rstxishu += 0.03f;
			}
		}

		dhk = (GameObject)Resources.Load("UI/DHK");
		// Started by name so that the coroutines can restart and stop themselves by the same
		// string.
		StartCoroutine("levelOver");
		StartCoroutine("CheckTakenTemple");
	}
	

	//每0.1秒判断胜负情况
	private IEnumerator levelOver()
	{
		// Because the else branch restarts this coroutine, the check repeats about every 0.1s of
		// scaled time.
		yield return new WaitForSeconds(0.1f);

		// The break keeps most at 0 or 1. It is 0 when Global.enemy is empty or every enemy is a
		// Swordsman, HammerThrower or Cavalry.
		int most = 0;
		foreach (CharecterBaseScript ttt in Global.enemy)
		{
			if (ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry)
			{
				most++;
				break;
			}
		}
		
		if (most == 0)
		{
			Global.iszhanting = true;
			foreach (CharecterBaseScript ttt in Global.enemy)
			{
				// The remaining enemies are finished with 99999 physical damage.
				ttt.behit(99999, null, null, Resist.Physical);
			}
			Global.cancaozuo = false;
			// WaitForSeconds uses scaled time, so at 0.2 the 0.6s wait lasts about three real
			// seconds while the field of view zooms to 10.
			Time.timeScale = 0.2f;
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10.0f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			Time.timeScale = 1.0f;
			iTween.ValueTo(gameObject, iTween.Hash("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			// Rewards are shown only once, even if a later check also reaches this point.
			if (!Global.islevelOver)
			{
				Global.islevelOver = true;
				Victor v = ((GameObject)Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
				// The product is truncated by the int cast, for example 157.5 becomes 157.
				int getMoney = (int)(Global.LevelOverGetMoney(200, 78) * rstxishu);
				int getExp = (int)(Global.LevelOverGetMoney(120, 98) * rstxishu);
				
				int averyexp = getExp;
				int jessiexp = getExp;
				int aaronexp = getExp;
				
				// Any death cuts that hero's experience to 80%, for example 150 becomes 120.
				if (Global.AveryDeath > 0)
				{
					averyexp = (int)(averyexp * 0.8);
				}
				if (Global.JessieDeath > 0)
				{
					jessiexp = (int)(jessiexp * 0.8);
				}
				if (Global.AaronDeath > 0)
				{
					aaronexp = (int)(aaronexp * 0.8);
				}

				List<int> nn = new List<int>();
				// Five rolls out of 10000: under 10 gives tier 2, under 50 tier 1, under 200 tier
				// 0. A later hit replaces nn rather than adding to it.
				for (int i = 0; i < 5; i++)
				{
					int r = Random.Range(0, 10000);
					if (r < 10)
					{
						nn = Global.getoverItems(1, 2);
					}
					else if (r < 50)
					{
						nn = Global.getoverItems(1, 1);
					}
					else if (r < 200)
					{
						nn = Global.getoverItems(1, 0);
					}
				}
				
				v.init(averyexp, jessiexp, aaronexp, getMoney, nn);
			}
		}
		else if (Avery.HPValue <= 0 && Jessie.HPValue <= 0 && Aaron.HPValue <= 0)
		{
			Global.iszhanting = true;
			foreach (CharecterBaseScript myt in Global.myteam)
			{
				// Team members whose gameObject compares equal to null are skipped.
				if (myt.gameObject != null)
				{
					myt.behit(99999, null, null, Resist.Physical);
				}
			}
			Global.cancaozuo = false;
			Time.timeScale = 0.2f;
			iTween.ValueTo(gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10.0f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			Time.timeScale = 1.0f;
			iTween.ValueTo(gameObject, iTween.Hash("from", 10.0f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			if (!Global.islevelOver)
			{
				Global.islevelOver = true;
				Instantiate(Resources.Load("UI/Lose"));
			}
		}
		else
		{
			StartCoroutine("levelOver");
		}
	}
	
	
	/// <summary>
	/// onUpdate target for the iTween ValueTo calls; each tweened value becomes the camera's field
	/// of view.
	/// </summary>
	void HPBar1Tweenb(float val)
	{
		cm.cam.fieldOfView = val;
	}

	private IEnumerator CheckTakenTemple()	//检查是否占领神庙
	{
		// Polls every 0.5s for objects tagged with the player's team name.
		yield return new WaitForSeconds(0.5f);
		buds = GameObject.FindGameObjectsWithTag(Global.Team.ToString());
		foreach (GameObject bud in buds)
		{
			bds = bud.GetComponent<bulidScript>();
			if (bds != null)
			{
				if (bds.t_buliding == BulidingEnum.Temple)
				{
					// A temple owned by the player shows the arrow, starts CheckPoint and opens
					// dialog "level1_2_1", with step1 named as its callback.
					if (bds.own == Global.Team)
					{
						shoushi1.SetActive(true);
						StartCoroutine("CheckPoint");
						StopCoroutine("CheckTakenTemple");
						GameObject dhkk = (GameObject)Instantiate(dhk);
						duihuakuang d = dhkk.GetComponent<duihuakuang>();
						ArrayList com = new ArrayList();
						com.Add("level1_2_1");
						d.init(CharecterEnum.Jessie, com, string.Empty, gameObject, "step1", -1);
						break;
					}
					else
					{
						// Nulled so that a building that does not match does not count as found at
						// the check below.
						bds = null;
					}
				}
				else
				{
					bds = null;
				}
			}
		}

		// A non-null bds stops the polling here.
		if (bds == null)
		{
			StartCoroutine("CheckTakenTemple");
		}
	}

	private IEnumerator CheckPoint()	//检查是否选择好扎营点
	{
		yield return new WaitForSeconds(0.5f);
		// Relies on bds still holding the owned temple found by CheckTakenTemple.
		if (bds.RallyPoint != Vector3.zero)
		{
			shoushi1.SetActive(false);
		}
		else
		{
			StartCoroutine("CheckPoint");
		}
	}
	
	/// <summary>
	/// Callback named in the first dialog's init; it starts the grouping check.
	/// </summary>
	private void step1()
	{
		StartCoroutine("CheckYipian");
	}
	
	private IEnumerator CheckYipian()	//检查是否聚集
	{
		yield return new WaitForSeconds(0.5f);
		// Requires more than five team members, and then an idle member with at least three
		// layer-10 colliders within 6 units.
		if (Global.myteam.Count > 5)
		{
			foreach (CharecterBaseScript coms in Global.myteam)
			{
				if (coms.currentStatus == CharecterStatusEnum.Idle)
				{
					yipian = Physics.OverlapSphere(coms.transform.position, 6, 1 << 10);
					if (yipian.Length >= 3)
					{
						tpyipian = coms.gameObject;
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
				// SetActive runs Start on the arrow later than this frame's code, so the tovec3
				// assigned just after it is the value Start uses.
				shoushi2.gameObject.SetActive(true);
				// The arrow lands 2 to the right of and 3 in front of the grouped unit, at a fixed
				// height.
				shoushi2.tovec3 = new Vector3(tpyipian.transform.position.x + 2, 2.562954f, tpyipian.transform.position.z - 3);
				GameObject dhkk = (GameObject)Instantiate(dhk);
				duihuakuang d = dhkk.GetComponent<duihuakuang>();
				ArrayList com = new ArrayList();
				com.Add("level1_2_2");
				d.init(CharecterEnum.Jessie, com, string.Empty, gameObject, "step2", -1);
				StartCoroutine("checkxuanzh");
			}
		}
		else
		{
			StartCoroutine("CheckYipian");
		}
	}

	private IEnumerator checkxuanzh() //检查队伍中是否有选中单位
	{
		yield return new WaitForSeconds(0.5f);
		int x = 0;
		foreach (CharecterBaseScript coms in Global.myteam)
		{
			if (coms.currentStatus == CharecterStatusEnum.Selected)
			{
				x++;
			}
		}
		// The arrow hides only when at least two team members are Selected at the same time.
		if (x > 1)
		{
			shoushi2.gameObject.SetActive(false);
		}
		else
		{
			StartCoroutine("checkxuanzh");
		}
	}
	
	
	/// <summary>
	/// Named as the callback in the second dialog's init; its body is empty.
	/// </summary>
	private void step2()
	{
		
	}
	

}
