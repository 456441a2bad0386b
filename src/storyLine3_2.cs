/*
 * Sets up and runs one battle level. Start spawns the three heroes, the farms, temples and
 * crystals, resets the shared Global lists and then launches three coroutines. step1 spawns the
 * enemy roster once. checkcry1 keeps sending the first EN5 unit to occupy a crystal. levelOver
 * polls every 0.1 seconds for victory or defeat. Optional farms and extra enemies are rolled at
 * random, and each one shifts rstxishu, a multiplier used only at victory to scale money and
 * experience. Both endings slow time, zoom the camera through HPBar1Tweenb and then spawn the
 * Victor or Lose UI once, guarded by Global.islevelOver.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class storyLine3_2 : MonoBehaviour
{
	/// <summary>
	/// Copied into Global.NowLevel in Start.
	/// </summary>
	public string NowLevel;
	/// <summary>
	/// Awake overwrites this with a scene lookup, so any value assigned in the inspector is not
	/// kept.
	/// </summary>
	public CameraScript cm;
	/// <summary>
	/// Avery, Jessie and Aaron start as prefab references. Start instantiates each one and then
	/// replaces the field with the clone's component, so levelOver's defeat check reads the live
	/// heroes and not the prefabs.
	/// </summary>
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;
	public GameObject Temple;
	public GameObject Farm;
	public GameObject Crystal;
	/// <summary>
	/// Set in Start to the last crystal spawned, the one near x 117.5. checkcry1 reads its preown.
	/// </summary>
	public bulidScript cry1;
	private TBPan tbpan;
	public List<BoxCollider> RallyPoint;
	/// <summary>
	/// Scratch handle for the AI of the enemy just spawned in step1.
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
	/// <summary>
	/// Starts at 1.0. Each optional home-side farm subtracts 0.05, and each optional far-side farm
	/// or extra enemy adds a fixed amount, so the value ranges from 0.9 to 1.85. Example: one home
	/// farm plus an extra EN6 gives 1.0 - 0.05 + 0.15 = 1.10.
	/// </summary>
	private float rstxishu = 1.0f;
	/// <summary>
	/// One list per enemy type, filled in step1. Of these lists, checkcry1 reads EN5s.
	/// </summary>
	private BetterList<AI> EN6s = new BetterList<AI> (); 
	private BetterList<AI> EN5s = new BetterList<AI> (); 
	private BetterList<AI> EN3s = new BetterList<AI> (); 
	private BetterList<AI> EN2s = new BetterList<AI> (); 
	private BetterList<AI> EN1s = new BetterList<AI> (); 
	private BetterList<AI> EN4s = new BetterList<AI> (); 
	private BetterList<AI> EN1boss2s = new BetterList<AI> (); 
	private GlobaAI globAI;
	/// <summary>
	/// Reused handle: it is reassigned for each crystal as that crystal is spawned.
	/// </summary>
	private bulidScript bud;


	/// <summary>
	/// Awake runs before Start, so cm is resolved before levelOver's tweens read cm.cam. The camera
	/// is found by the object name "MainCamera" and the script by its type-name string, so renaming
	/// either makes this lookup fail.
	/// </summary>
	private void Awake ()
	{
		cm = GameObject.Find ("MainCamera").GetComponent ("CameraScript") as CameraScript;
		cm.transform.position = new Vector3 (5.465454f, 65f, -69.9704f);
	}

	private void Start ()
	{
		// GlobaAI must sit on the same GameObject. Integer Random.Range excludes its upper bound,
		// so jubiTime falls in 50–69 and AttackTime in 220–279.
		this.globAI = base.GetComponent<GlobaAI> ();
		this.globAI.jubiTime = UnityEngine.Random.Range (50, 70);
		this.globAI.AttackTime = UnityEngine.Random.Range (220, 280);
		Global.Team = TeamEnum.A;
		// These Global collections are static shared state. They are emptied so nothing from an
		// earlier scene stays registered before this level's units appear.
		Global.builds.Clear ();
		Global.enemy.Clear ();
		Global.myteam.Clear ();
		// The previous rally list is emptied and then replaced by this scene's list.
		Global.RallyPoint.Clear ();
		Global.RallyPoint = this.RallyPoint;
		Global.NowLevel = this.NowLevel;
		// Four candidate spots. Exactly one hero, chosen by b, is placed at one of them at random;
		// the other two heroes use fixed spots.
		Vector3[] pos = new Vector3[] {
			new Vector3 (6.949715f, 3.25f, 8.752281f),
			new Vector3 (60.10891f, 3.25f, 12.53649f),
			new Vector3 (122.3489f, 3.25f, 3.633923f),
			new Vector3 (172.2547f, 3.25f, 9.340023f)
		};
		// Range(0, 3) yields 0, 1 or 2. A 0 randomizes Avery's spot, a 1 randomizes Jessie's and a
		// 2 randomizes Aaron's.
		int b = UnityEngine.Random.Range (0, 3);
		bool flag = b == 0;
		if (flag) {
			GameObject avery_g = (GameObject)UnityEngine.Object.Instantiate (this.Avery.gameObject, pos [UnityEngine.Random.Range (0, pos.Length)], Quaternion.identity);
			// The field now refers to the spawned hero, so HP checks later read the live instance.
			this.Avery = avery_g.GetComponent<CharecterBaseScript> ();
			GameObject jessie_g = (GameObject)UnityEngine.Object.Instantiate (this.Jessie.gameObject, new Vector3 (5.08754f, 3.25f, 2.831964f), Quaternion.identity);
			this.Jessie = jessie_g.GetComponent<CharecterBaseScript> ();
			GameObject aaron_g = (GameObject)UnityEngine.Object.Instantiate (this.Aaron.gameObject, new Vector3 (1.869591f, 3.25f, 9.893116f), Quaternion.identity);
			this.Aaron = aaron_g.GetComponent<CharecterBaseScript> ();
		} else {
			bool flag2 = b == 1;
			if (flag2) {
				GameObject avery_g2 = (GameObject)UnityEngine.Object.Instantiate (this.Avery.gameObject, new Vector3 (9.951613f, 3.25f, 7.06172f), Quaternion.identity);
				this.Avery = avery_g2.GetComponent<CharecterBaseScript> ();
				GameObject jessie_g2 = (GameObject)UnityEngine.Object.Instantiate (this.Jessie.gameObject, pos [UnityEngine.Random.Range (0, pos.Length)], Quaternion.identity);
				this.Jessie = jessie_g2.GetComponent<CharecterBaseScript> ();
				GameObject aaron_g2 = (GameObject)UnityEngine.Object.Instantiate (this.Aaron.gameObject, new Vector3 (1.869591f, 3.25f, 9.893116f), Quaternion.identity);
				this.Aaron = aaron_g2.GetComponent<CharecterBaseScript> ();
			} else {
				GameObject avery_g3 = (GameObject)UnityEngine.Object.Instantiate (this.Avery.gameObject, new Vector3 (9.951613f, 3.25f, 7.06172f), Quaternion.identity);
				this.Avery = avery_g3.GetComponent<CharecterBaseScript> ();
				GameObject jessie_g3 = (GameObject)UnityEngine.Object.Instantiate (this.Jessie.gameObject, new Vector3 (5.08754f, 3.25f, 2.831964f), Quaternion.identity);
				this.Jessie = jessie_g3.GetComponent<CharecterBaseScript> ();
				GameObject aaron_g3 = (GameObject)UnityEngine.Object.Instantiate (this.Aaron.gameObject, pos [UnityEngine.Random.Range (0, pos.Length)], Quaternion.identity);
				this.Aaron = aaron_g3.GetComponent<CharecterBaseScript> ();
			}
		}
		// Five fixed farms near the home side.
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (4.264088f, -0.1189146f, -9.128826f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (-0.1508026f, -0.1189146f, -4.754974f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (8.577164f, -0.1189146f, -13.55574f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (8.918303f, -0.1189146f, -4.986262f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (-0.2901883f, -0.1189146f, -13.38054f), Quaternion.identity);
		// Range(0, 10) < 4 gives a 40% chance. Each of these two optional home-side farms lowers
		// rstxishu by 0.05.
		bool flag3 = UnityEngine.Random.Range (0, 10) < 4;
		if (flag3) {
			UnityEngine.Object.Instantiate (this.Farm, new Vector3 (4.519264f, -0.1189146f, -0.4198494f), Quaternion.identity);
			this.rstxishu -= 0.05f;
		}
		bool flag4 = UnityEngine.Random.Range (0, 10) < 4;
		if (flag4) {
			UnityEngine.Object.Instantiate (this.Farm, new Vector3 (13.29941f, -0.1189146f, -9.342402f), Quaternion.identity);
			this.rstxishu -= 0.05f;
		}
		// Seven fixed farms on the far side, between x 173 and x 191.
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (186.3856f, -0.09233761f, 20.71465f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (182.0148f, -0.09233761f, 25.01194f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (177.7017f, -0.0638876f, 29.43886f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (173.2868f, -0.1134005f, 33.8127f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (173.1474f, -0.1189184f, 25.18714f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (182.3559f, -0.1129637f, 33.58141f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Farm, new Vector3 (186.7128f, -0.0638876f, 29.23828f), Quaternion.identity);
		// Each of these three optional far-side farms has a 40% chance and raises rstxishu by 0.05
		// when spawned.
		bool flag5 = UnityEngine.Random.Range (0, 10) < 4;
		if (flag5) {
			UnityEngine.Object.Instantiate (this.Farm, new Vector3 (190.9152f, -0.0638876f, 24.84324f), Quaternion.identity);
			this.rstxishu += 0.05f;
		}
		bool flag6 = UnityEngine.Random.Range (0, 10) < 4;
		if (flag6) {
			UnityEngine.Object.Instantiate (this.Farm, new Vector3 (177.4615f, -0.0638876f, 20.71234f), Quaternion.identity);
			this.rstxishu += 0.05f;
		}
		bool flag7 = UnityEngine.Random.Range (0, 10) < 4;
		if (flag7) {
			UnityEngine.Object.Instantiate (this.Farm, new Vector3 (181.8128f, -0.0638876f, 16.28742f), Quaternion.identity);
			this.rstxishu += 0.05f;
		}
		// Two temples, one at each end of the map.
		UnityEngine.Object.Instantiate (this.Temple, new Vector3 (-6.091382f, -0.1467457f, 1.357646f), Quaternion.identity);
		UnityEngine.Object.Instantiate (this.Temple, new Vector3 (191.3415f, -0.1467457f, 12.71447f), Quaternion.identity);
		// Each of the four crystals spawns with Lv set to Global.pinjunLevel. bud is overwritten
		// each time, so after the fourth spawn it holds the crystal near x 117.5.
		this.bud = ((GameObject)UnityEngine.Object.Instantiate (this.Crystal, new Vector3 (10.6284f, 3.665926f, 14.62877f), Quaternion.identity)).GetComponent<bulidScript> ();
		this.bud.Lv = Global.pinjunLevel;
		this.bud = ((GameObject)UnityEngine.Object.Instantiate (this.Crystal, new Vector3 (61.71149f, 3.012152f, 20.01719f), Quaternion.identity)).GetComponent<bulidScript> ();
		this.bud.Lv = Global.pinjunLevel;
		this.bud = ((GameObject)UnityEngine.Object.Instantiate (this.Crystal, new Vector3 (169.7493f, 3.508617f, -2.650893f), Quaternion.identity)).GetComponent<bulidScript> ();
		this.bud.Lv = Global.pinjunLevel;
		this.bud = ((GameObject)UnityEngine.Object.Instantiate (this.Crystal, new Vector3 (117.491f, 3.012152f, 12.37517f), Quaternion.identity)).GetComponent<bulidScript> ();
		this.bud.Lv = Global.pinjunLevel;
		this.cry1 = this.bud;
		this.CloudLeft.SetActive (true);
		this.CloudRight.SetActive (true);
		// The clouds tween for 8 seconds but are destroyed after 4, so they are removed partway
		// along their path.
		iTween.MoveTo (this.CloudLeft, new Vector3 (-100.0289f, 42.22246f, 18.26568f), 8f);
		iTween.MoveTo (this.CloudRight, new Vector3 (145.3122f, 21.57914f, -19.83139f), 8f);
		UnityEngine.Object.Destroy (this.CloudLeft, 4f);
		UnityEngine.Object.Destroy (this.CloudRight, 4f);
		// StartCoroutine runs step1 synchronously up to its trailing wait, so the whole enemy
		// roster is spawned within this Start call.
		base.StartCoroutine ("step1");
		base.StartCoroutine ("checkcry1");
		base.StartCoroutine ("levelOver");
	}

	/// <summary>
	/// Waits 5, 6 or 7 seconds. It acts only if PlayTime is over 30, cry1.preown is not TeamEnum.C,
	/// and at least one EN5 was spawned. A coin flip then picks the first GoOccupy argument for
	/// EN5s[0]. Unity's overloaded null comparison makes a destroyed unit skip the order. The
	/// coroutine restarts itself while EN5s is non-empty; entries are not removed here, so a
	/// destroyed first entry keeps it polling without giving orders.
	/// </summary>
	private IEnumerator checkcry1 ()
	{
		yield return new WaitForSeconds ((float)UnityEngine.Random.Range (5, 8));
		bool flag = Global.PlayTime > 30 && this.cry1.preown != TeamEnum.C && this.EN5s.size > 0;
		if (flag) {
			bool flag2 = UnityEngine.Random.Range (0, 2) == 0;
			if (flag2) {
				bool flag3 = this.EN5s [0] != null;
				if (flag3) {
					this.EN5s [0].GoOccupy (true, BulidingEnum.Crystal, true);
				}
			} else {
				bool flag4 = this.EN5s [0] != null;
				if (flag4) {
					this.EN5s [0].GoOccupy (false, BulidingEnum.Crystal, true);
				}
			}
		}
		bool flag5 = this.EN5s.size > 0;
		if (flag5) {
			base.StartCoroutine ("checkcry1");
		}
		yield break;
	}

	/// <summary>
	/// Spawns the enemy roster once, each unit with Lv from Global.getRandomLv(15). The base roster
	/// is 6 EN1, 4 EN2, 2 EN3, 2 EN4, 1 EN5 and 1 EN6. Optional extras each have a 30% chance: up
	/// to 3 EN1, 2 EN2, 2 EN3, 1 EN4, 1 EN5 and 1 EN6. The extras add 0.03, 0.05, 0.08, 0.1, 0.1
	/// and 0.15 to rstxishu respectively.
	/// </summary>
	private IEnumerator step1 ()
	{
		CharecterBaseScript enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (175.1623f, 3.25f, 4.188157f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN1s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (194.9984f, 3.25f, 9.205506f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		// Only this second EN1 receives an immediate GoOccupy order, with BulidingEnum.None.
		this.enAi.GoOccupy (true, BulidingEnum.None, false);
		this.EN1s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (173.0126f, 3.25f, 0.45596f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN1s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (175.2082f, 3.25f, 23.46742f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN1s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (180.2026f, 3.25f, 19.88955f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN1s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (186.2057f, 3.25f, 15.2433f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN1s.Add (this.enAi);
		// Range(0, 10) < 3 gives the 30% chance used for every optional enemy below.
		bool flag = UnityEngine.Random.Range (0, 10) < 3;
		if (flag) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (183.2057f, 3.25f, 20.2433f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN1s.Add (this.enAi);
			this.rstxishu += 0.03f;
		}
		bool flag2 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag2) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (185.2057f, 3.25f, 23.2433f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN1s.Add (this.enAi);
			this.rstxishu += 0.03f;
		}
		bool flag3 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag3) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN1, new Vector3 (185.2057f, 3.25f, 26.2433f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN1s.Add (this.enAi);
			this.rstxishu += 0.03f;
		}
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN2, new Vector3 (189.3222f, 1.401417f, 4.103801f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN2s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN2, new Vector3 (178.0997f, 1.401417f, 1.582471f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN2s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN2, new Vector3 (183.3274f, 1.401417f, 16.17584f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN2s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN2, new Vector3 (188.5128f, 1.401417f, 9.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN2s.Add (this.enAi);
		bool flag4 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag4) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN2, new Vector3 (185.2057f, 1.401417f, 13.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN2s.Add (this.enAi);
			this.rstxishu += 0.05f;
		}
		bool flag5 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag5) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN2, new Vector3 (189.2057f, 1.401417f, 11.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN2s.Add (this.enAi);
			this.rstxishu += 0.05f;
		}
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN3, new Vector3 (186.5026f, 3.077729f, 0.7441976f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN3s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN3, new Vector3 (186.5026f, 3.077729f, 18.84111f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN3s.Add (this.enAi);
		bool flag6 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag6) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN3, new Vector3 (189.2057f, 1.401417f, 13.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN3s.Add (this.enAi);
			this.rstxishu += 0.08f;
		}
		bool flag7 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag7) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN3, new Vector3 (186.2057f, 1.401417f, 10.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN3s.Add (this.enAi);
			this.rstxishu += 0.08f;
		}
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN4, new Vector3 (191.7001f, 3.1185f, 24.84898f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN4s.Add (this.enAi);
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN4, new Vector3 (172.6914f, 3.1185f, 28.22345f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN4s.Add (this.enAi);
		bool flag8 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag8) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN4, new Vector3 (172.6914f, 1.401417f, 26.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN4s.Add (this.enAi);
			this.rstxishu += 0.1f;
		}
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN5, new Vector3 (181.5196f, 3.731615f, 22.0272f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN5s.Add (this.enAi);
		bool flag9 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag9) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN5, new Vector3 (182.6914f, 1.401417f, 16.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN5s.Add (this.enAi);
			this.rstxishu += 0.1f;
		}
		enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN6, new Vector3 (182.6407f, 3.825117f, 19.05153f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
		enemy.Lv = Global.getRandomLv (15);
		this.enAi = enemy.GetComponent<AI> ();
		this.EN6s.Add (this.enAi);
		bool flag10 = UnityEngine.Random.Range (0, 10) < 3;
		if (flag10) {
			enemy = ((GameObject)UnityEngine.Object.Instantiate (this.EN6, new Vector3 (186.6914f, 1.401417f, 28.806377f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			enemy.Lv = Global.getRandomLv (15);
			this.enAi = enemy.GetComponent<AI> ();
			this.EN6s.Add (this.enAi);
			this.rstxishu += 0.15f;
		}
		// A final one-second wait; nothing runs after it.
		yield return new WaitForSeconds (1f);
		yield break;
	}

	/// <summary>
	/// Polls for the end of the level. When neither ending has happened, it starts a fresh copy of
	/// itself, so the checks repeat about every 0.1 seconds until one ending runs.
	/// </summary>
	private IEnumerator levelOver ()
	{
		yield return new WaitForSeconds (0.1f);
		// most becomes 1 at the first enemy whose Chartcer is not Swordsman, HammerThrower,
		// Cavalry or Crystal. Enemies of those four types alone never block victory, and an empty
		// Global.enemy also counts as victory.
		int most = 0;
		foreach (var ttt in Global.enemy) {
			bool flag13 = ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry && ttt.Chartcer != CharecterEnum.Crystal;
			if (flag13) {
				most++;
				break;
			}
		}
		bool flag = most == 0;
		if (flag) {
			// Sets Global.iszhanting true and Global.cancaozuo false before the ending sequence.
			Global.iszhanting = true;
			Global.cancaozuo = false;
			// Any remaining enemies, including those of the four ignored types, take 99999 damage.
			foreach (var ttt in Global.enemy) {
				ttt.behit (99999f, null, null, Resist.Physical);
			}
			// At timeScale 0.2, WaitForSeconds runs on scaled time, so the 0.6-second wait below
			// lasts about 3 real seconds.
			Time.timeScale = 0.2f;
			// iTween calls HPBar1Tweenb by name on each update, narrowing the field of view to 10.
			iTween.ValueTo (base.gameObject, iTween.Hash (new object[] {
				"from",
				cm.cam.fieldOfView,
				"to",
				10f,
				"time",
				0.3f,
				"onUpdate",
				"HPBar1Tweenb",
				"EaseType",
				"easeInOutQuad"
			}));
			yield return new WaitForSeconds (0.6f);
			Time.timeScale = 1f;
			// After normal speed returns, the field of view is widened back to Global.maxdistance.
			iTween.ValueTo (base.gameObject, iTween.Hash (new object[] {
				"from",
				10f,
				"to",
				Global.maxdistance,
				"time",
				0.5f,
				"onUpdate",
				"HPBar1Tweenb",
				"EaseType",
				"easeInOutQuad"
			}));
			yield return new WaitForSeconds (0.6f);
			// The islevelOver flag lets the result UI be created only once, even if another ending
			// path has already set it.
			bool flag2 = !Global.islevelOver;
			if (flag2) {
				Global.islevelOver = true;
				Victor v = ((GameObject)UnityEngine.Object.Instantiate (Resources.Load ("UI/Victor"))).GetComponent<Victor> ();
				// Money is Global.LevelOverGetMoney(350, 78) scaled by rstxishu and truncated.
				// Example: a return of 400 with rstxishu 1.10 gives 440.
				int getMoney = (int)((float)Global.LevelOverGetMoney (350, 78) * this.rstxishu);
				int getExp = (int)((float)Global.LevelOverGetMoney (150, 98) * this.rstxishu);
				int averyexp = getExp;
				int jessiexp = getExp;
				int aaronexp = getExp;
				// Any hero whose death count is above zero gets 80% of the experience, truncated.
				// Example: 155 becomes 124.
				bool flag3 = Global.AveryDeath > 0;
				if (flag3) {
					averyexp = (int)((double)averyexp * 0.8);
				}
				bool flag4 = Global.JessieDeath > 0;
				if (flag4) {
					jessiexp = (int)((double)jessiexp * 0.8);
				}
				bool flag5 = Global.AaronDeath > 0;
				if (flag5) {
					aaronexp = (int)((double)aaronexp * 0.8);
				}
				// Five rolls in 0–9999. Below 100 (1%) calls getoverItems(1, 2), 100–299 (2%)
				// calls (1, 1), 300–499 (2%) calls (1, 0), and anything higher gives nothing. Each
				// hit assigns a new list, so nn holds only the last successful roll's result, or
				// stays empty.
				List<int> nn = new List<int> ();
				int i = 0;
				while (i < 5) {
					int r = UnityEngine.Random.Range (0, 10000);
					bool flag6 = r < 100;
					if (flag6) {
						nn = Global.getoverItems (1, 2);
					} else {
						bool flag7 = r < 300;
						if (flag7) {
							nn = Global.getoverItems (1, 1);
						} else {
							bool flag8 = r < 500;
							if (flag8) {
								nn = Global.getoverItems (1, 0);
							}
						}
					}
					i++;
				}
				v.init (averyexp, jessiexp, aaronexp, getMoney, nn);
			}
		} else {
			// Defeat requires all three spawned heroes at HP 0 or below. Any surviving hero keeps
			// the level running.
			bool flag9 = this.Avery.HPValue <= 0f && this.Jessie.HPValue <= 0f && this.Aaron.HPValue <= 0f;
			if (flag9) {
				Global.iszhanting = true;
				Global.cancaozuo = false;
				// The null check skips teammates that have already been destroyed.
				foreach (var ttt in Global.myteam) {
					bool flag10 = ttt != null;
					if (flag10) {
						ttt.behit (99999f, null, null, Resist.Physical);
					}
				}
				// Same slow-motion sequence as the victory path, except the zoom-in here takes 0.5
				// seconds instead of 0.3.
				Time.timeScale = 0.2f;
				iTween.ValueTo (base.gameObject, iTween.Hash (new object[] {
					"from",
					cm.cam.fieldOfView,
					"to",
					10f,
					"time",
					0.5f,
					"onUpdate",
					"HPBar1Tweenb",
					"EaseType",
					"easeInOutQuad"
				}));
				yield return new WaitForSeconds (0.6f);
				Time.timeScale = 1f;
				iTween.ValueTo (base.gameObject, iTween.Hash (new object[] {
					"from",
					10f,
					"to",
					Global.maxdistance,
					"time",
					0.5f,
					"onUpdate",
					"HPBar1Tweenb",
					"EaseType",
					"easeInOutQuad"
				}));
				yield return new WaitForSeconds (0.6f);
				bool flag11 = !Global.islevelOver;
				if (flag11) {
					Global.islevelOver = true;
					UnityEngine.Object.Instantiate (Resources.Load ("UI/Lose"));
				}
			} else {
				// Neither ending applies, so polling continues with another 0.1-second wait.
				base.StartCoroutine ("levelOver");
			}
		}
		yield break;
	}

	/// <summary>
	/// Target of the iTween onUpdate callbacks in levelOver, which call it by its string name.
	/// Renaming this method breaks the camera zoom without any compile error.
	/// </summary>
	private void HPBar1Tweenb (float val)
	{
		this.cm.cam.fieldOfView = val;
	}
}
