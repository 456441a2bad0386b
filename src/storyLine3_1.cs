/*
 * Sets up and runs a single battle level: Awake places the main camera, and Start resets the
 * shared Global lists, spawns the three heroes, farms, two temples and the crystal, then starts
 * the coroutines. step1 spawns every enemy in one pass before its only yield, so the enemy lists
 * and the reward factor rstxishu are final before checkcry1 or levelOver first reads them.
 * checkcry1 periodically sends the first EN5 unit toward the crystal, and gopint1 may once send
 * the living enemies to a rally point. levelOver polls every 0.1 s until the enemy side or all
 * three heroes are finished, then plays a slow-motion zoom and shows the victory or loss UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class storyLine3_1 : MonoBehaviour
{
	/// <summary>
	/// Copied into Global.NowLevel in Start.
	/// </summary>
	public string NowLevel;

	/// <summary>
	/// Reassigned in Awake from the object named MainCamera, so any Inspector value is overwritten;
	/// levelOver and HPBar1Tweenb drive its cam field of view.
	/// </summary>
	public CameraScript cm;

	/// <summary>
	/// Holds the hero prefab until Start replaces it with the spawned instance, so the loss check
	/// in levelOver reads HPValue from the live hero; the same holds for Jessie and Aaron.
	/// </summary>
	public CharecterBaseScript Avery;

	public CharecterBaseScript Jessie;

	public CharecterBaseScript Aaron;

	public GameObject Temple;

	public GameObject Farm;

	public GameObject Crystal;

	/// <summary>
	/// Set in Start to the spawned crystal's bulidScript; checkcry1 reads its preown to decide
	/// whether to send an EN5 unit.
	/// </summary>
	public bulidScript cry1;

	private TBPan tbpan;

	/// <summary>
	/// Assigned to Global.RallyPoint in Start, after which the global reference points at this same
	/// list.
	/// </summary>
	public List<BoxCollider> RallyPoint;

	/// <summary>
	/// Scratch reference reused by step1 for each spawned enemy's AI; once step1 finishes it holds
	/// the last one spawned.
	/// </summary>
	private AI enAi;

	public GameObject EN1;

	public GameObject EN2;

	public GameObject EN3;

	public GameObject EN1boss2;

	public GameObject EN4;

	public GameObject EN5;

	public GameObject EN6;

	/// <summary>
	/// Activated and tweened outward in Start, then destroyed 4 seconds later.
	/// </summary>
	public GameObject CloudLeft;

	public GameObject CloudRight;

	private GlobaAI globAI;

	private bulidScript bud;

	/// <summary>
	/// Reward multiplier for money and experience in levelOver. It starts at 1; each optional farm
	/// in the first cluster lowers it by 0.05, each optional farm in the second raises it by 0.05,
	/// and each optional enemy in step1 raises it by 0.03 to 0.12 by type. Example: both
	/// first-cluster extras plus one optional EN4 give 1 - 0.1 + 0.12 = 1.02.
	/// </summary>
	private float rstxishu = 1f;

	/// <summary>
	/// Per-type lists of spawned enemy AIs filled by step1; checkcry1 reads EN5s, and nothing in
	/// this class removes entries, so a destroyed unit's slot stays in its list.
	/// </summary>
	private BetterList<AI> EN6s = new BetterList<AI>();

	private BetterList<AI> EN5s = new BetterList<AI>();

	private BetterList<AI> EN3s = new BetterList<AI>();

	private BetterList<AI> EN2s = new BetterList<AI>();

	private BetterList<AI> EN1s = new BetterList<AI>();

	private BetterList<AI> EN4s = new BetterList<AI>();

	private BetterList<AI> EN1boss2s = new BetterList<AI>();

	private void Awake()
	{
		// Finds the camera object by its scene name and the component by type name; if no object
		// of that name exists, Find returns null and this line throws.
		cm = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
		cm.transform.position = new Vector3(36.42056f, 65f, -7.361671f);
	}

	private void Start()
	{
		globAI = GetComponent<GlobaAI>();
		// Integer Random.Range excludes the upper bound, so these values fall in 60-79 and
		// 290-319.
		globAI.jubiTime = UnityEngine.Random.Range(60, 80);
		globAI.AttackTime = UnityEngine.Random.Range(290, 320);
		Global.Team = TeamEnum.A;
		// Emptied before any spawning so this level's lists start fresh; gopint1 and levelOver
		// scan Global.enemy, and levelOver's defeat path scans Global.myteam.
		Global.builds.Clear();
		Global.enemy.Clear();
		Global.myteam.Clear();
		Global.RallyPoint.Clear();
		Global.RallyPoint = RallyPoint;
		Global.NowLevel = NowLevel;
		// Four candidate spawn points: one randomly chosen hero takes one of them while the other
		// two use fixed spots.
		Vector3[] heroPoints = new Vector3[4];
		heroPoints[0] = new Vector3(38.35684f, 3.25f, 71.81583f);
		heroPoints[1] = new Vector3(86.52336f, 3.25f, 107.2897f);
		heroPoints[2] = new Vector3(92.32435f, 3.25f, 52.77258f);
		heroPoints[3] = new Vector3(69.88783f, 3.25f, 23.50641f);
		// Range(0, 3) yields 0, 1 or 2, choosing whether Avery, Jessie or Aaron gets the random
		// point.
		int pick = UnityEngine.Random.Range(0, 3);
		if (pick == 0)
		{
			GameObject averyObject = (GameObject)UnityEngine.Object.Instantiate(Avery.gameObject, heroPoints[UnityEngine.Random.Range(0, heroPoints.Length)], Quaternion.identity);
			Avery = averyObject.GetComponent<CharecterBaseScript>();
			GameObject jessieObject = (GameObject)UnityEngine.Object.Instantiate(Jessie.gameObject, new Vector3(38.52432f, 3.25f, 78.75388f), Quaternion.identity);
			Jessie = jessieObject.GetComponent<CharecterBaseScript>();
			GameObject aaronObject = (GameObject)UnityEngine.Object.Instantiate(Aaron.gameObject, new Vector3(33.00269f, 3.25f, 74.39938f), Quaternion.identity);
			Aaron = aaronObject.GetComponent<CharecterBaseScript>();
		}
		else if (pick == 1)
		{
			GameObject averyObject = (GameObject)UnityEngine.Object.Instantiate(Avery.gameObject, new Vector3(39.28423f, 3.25f, 68.47195f), Quaternion.identity);
			Avery = averyObject.GetComponent<CharecterBaseScript>();
			GameObject jessieObject = (GameObject)UnityEngine.Object.Instantiate(Jessie.gameObject, heroPoints[UnityEngine.Random.Range(0, heroPoints.Length)], Quaternion.identity);
			Jessie = jessieObject.GetComponent<CharecterBaseScript>();
			GameObject aaronObject = (GameObject)UnityEngine.Object.Instantiate(Aaron.gameObject, new Vector3(33.00269f, 3.25f, 74.39938f), Quaternion.identity);
			Aaron = aaronObject.GetComponent<CharecterBaseScript>();
		}
		else
		{
			GameObject averyObject = (GameObject)UnityEngine.Object.Instantiate(Avery.gameObject, new Vector3(39.28423f, 3.25f, 68.47195f), Quaternion.identity);
			Avery = averyObject.GetComponent<CharecterBaseScript>();
			GameObject jessieObject = (GameObject)UnityEngine.Object.Instantiate(Jessie.gameObject, new Vector3(38.52432f, 3.25f, 78.75388f), Quaternion.identity);
			Jessie = jessieObject.GetComponent<CharecterBaseScript>();
			GameObject aaronObject = (GameObject)UnityEngine.Object.Instantiate(Aaron.gameObject, heroPoints[UnityEngine.Random.Range(0, heroPoints.Length)], Quaternion.identity);
			Aaron = aaronObject.GetComponent<CharecterBaseScript>();
		}
		// First cluster: six fixed farms, then two optional ones at 40% each, since Range(0, 10) <
		// 4 passes for 0 through 3.
		UnityEngine.Object.Instantiate(Farm, new Vector3(21.6334f, -0.1124372f, 66.99831f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(34.70294f, -0.1124372f, 62.47471f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(21.412f, -0.1147881f, 58.08101f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(25.80273f, -0.1147881f, 62.49751f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(30.07943f, -0.1147881f, 58.1774f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(34.3164f, -0.1147881f, 53.69358f), Quaternion.identity);
		if (UnityEngine.Random.Range(0, 10) < 4)
		{
			UnityEngine.Object.Instantiate(Farm, new Vector3(30.42172f, -0.1147881f, 66.86969f), Quaternion.identity);
			// An extra farm in this cluster lowers the reward factor by 0.05.
			rstxishu -= 0.05f;
		}
		if (UnityEngine.Random.Range(0, 10) < 4)
		{
			UnityEngine.Object.Instantiate(Farm, new Vector3(25.65155f, -0.1147881f, 53.73127f), Quaternion.identity);
			rstxishu -= 0.05f;
		}
		// Second cluster: six fixed farms and up to three optional ones at 40% each, each raising
		// the reward factor by 0.05.
		UnityEngine.Object.Instantiate(Farm, new Vector3(147.1728f, -0.08471203f, 38.217f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(151.4704f, -0.08471203f, 33.72629f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(155.9206f, -0.08471203f, 29.11686f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(160.2182f, -0.08471203f, 24.62615f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(142.2805f, -0.08471203f, 25.0077f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(146.8133f, -0.08471203f, 29.3396f), Quaternion.identity);
		if (UnityEngine.Random.Range(0, 10) < 4)
		{
			UnityEngine.Object.Instantiate(Farm, new Vector3(156.1779f, -0.08471203f, 38.1527f), Quaternion.identity);
			rstxishu += 0.05f;
		}
		if (UnityEngine.Random.Range(0, 10) < 4)
		{
			UnityEngine.Object.Instantiate(Farm, new Vector3(151.1935f, -0.08471203f, 24.88267f), Quaternion.identity);
			rstxishu += 0.05f;
		}
		if (UnityEngine.Random.Range(0, 10) < 4)
		{
			UnityEngine.Object.Instantiate(Farm, new Vector3(155.5484f, -0.08471203f, 20.3735f), Quaternion.identity);
			rstxishu += 0.05f;
		}
		// Two more clusters of four fixed farms each, with no reward adjustment.
		UnityEngine.Object.Instantiate(Farm, new Vector3(99.10749f, -0.06932735f, 115.5216f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(103.5205f, -0.06932735f, 111.0764f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(107.8606f, -0.06932735f, 106.5839f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(98.97325f, -0.06932735f, 106.7619f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(66.8134f, -0.1492338f, 6.032418f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(62.23802f, -0.132659f, 1.729536f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(71.01358f, -0.1492338f, 1.63529f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Farm, new Vector3(66.49829f, -0.132659f, -2.674346f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Temple, new Vector3(26.1011f, 0.0001239777f, 75.04558f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Temple, new Vector3(140.0406f, 0.0001239777f, 47.60926f), Quaternion.identity);
		// The crystal's level comes from Global.pinjunLevel, and its script is kept in cry1 for
		// checkcry1.
		GameObject crystalObject = (GameObject)UnityEngine.Object.Instantiate(Crystal, new Vector3(85.45523f, 3.24016f, 56.54483f), Quaternion.identity);
		bud = crystalObject.GetComponent<bulidScript>();
		bud.Lv = Global.pinjunLevel;
		cry1 = bud;
		// Clouds are shown and moved apart at level start, then destroyed after 4 seconds.
		CloudLeft.SetActive(true);
		CloudRight.SetActive(true);
		iTween.MoveTo(CloudLeft, new Vector3(-102.3534f, 23.57441f, 55.46869f), 8f);
		iTween.MoveTo(CloudRight, new Vector3(255.4089f, 18.85346f, 49.37601f), 8f);
		UnityEngine.Object.Destroy(CloudLeft, 4f);
		UnityEngine.Object.Destroy(CloudRight, 4f);
		// Half the time the one-time rally order in gopint1 is scheduled.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			StartCoroutine("gopint1");
		}
		// step1 runs up to its only yield inside this call, so every enemy exists and rstxishu is
		// final before checkcry1 and levelOver start. Coroutines are started by name string, so
		// renaming a method breaks its start at runtime, not at compile time.
		StartCoroutine("step1");
		StartCoroutine("checkcry1");
		StartCoroutine("levelOver");
	}

	/// <summary>
	/// Waits 60-119 seconds once, then orders each living enemy that has an AI component to rally
	/// point 0; it does not repeat.
	/// </summary>
	private System.Collections.IEnumerator gopint1()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(60, 120));
		foreach (CharecterBaseScript ttt in Global.enemy)
		{
			// Destroyed units compare equal to null in Unity, and the HPValue test skips dead ones
			// still in the list.
			if (ttt != null && ttt.HPValue > 0f)
			{
				AI tai = ttt.GetComponent<AI>();
				if (tai != null)
				{
					tai.GoRallyPoint(0);
				}
			}
		}
	}

	/// <summary>
	/// Self-rescheduling check every 5-7 seconds: once play time exceeds 20 and the crystal's
	/// preown is not team C, the first EN5 unit is told to occupy the crystal, with GoOccupy's
	/// first flag chosen by a coin flip. It restarts itself while EN5s has any entry, which, with
	/// no removals here, means for the rest of the level.
	/// </summary>
	private System.Collections.IEnumerator checkcry1()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(5, 8));
		if (Global.PlayTime > 20 && cry1.preown != TeamEnum.C && EN5s.size > 0)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				// Entry 0 stays in the list after its unit is destroyed; the Unity null check then
				// skips the order rather than choosing another EN5.
				if (EN5s[0] != null)
				{
					EN5s[0].GoOccupy(true, BulidingEnum.Crystal, true);
				}
			}
			else if (EN5s[0] != null)
			{
				EN5s[0].GoOccupy(false, BulidingEnum.Crystal, true);
			}
		}
		if (EN5s.size > 0)
		{
			StartCoroutine("checkcry1");
		}
	}

	/// <summary>
	/// Spawns every enemy in one frame across three camps, each at level Global.getRandomLv(15),
	/// recording each AI by type. Optional spawns pass at 30% (Range(0, 10) &lt; 3) and raise
	/// rstxishu by type: 0.03 for EN1, 0.05 for EN2, 0.08 for EN3 and 0.12 for EN4, EN5 or EN6.
	/// </summary>
	private System.Collections.IEnumerator step1()
	{
		CharecterBaseScript enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(136.7076f, 3.25f, 28.96555f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(144.3132f, 3.25f, 48.32973f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		// Only this second EN1 receives an occupy order at spawn; the others get no order here.
		enAi.GoOccupy(true, BulidingEnum.None, false);
		EN1s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(145.0539f, 3.25f, 23.59334f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(140.3691f, 3.25f, 22.92401f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(132.1876f, 3.25f, 34.78426f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(138.1876f, 3.25f, 34.2433f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN1s.Add(enAi);
			rstxishu += 0.03f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(149.5983f, 1.684915f, 31.12083f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(142.7017f, 1.684915f, 37.08369f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(140.4445f, 1.684915f, 45.26302f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN2s.Add(enAi);
			rstxishu += 0.05f;
		}
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(143.4445f, 1.684915f, 42.26302f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN2s.Add(enAi);
			rstxishu += 0.05f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN3, new Vector3(146.7942f, 3.429574f, 27.8587f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN3s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN3, new Vector3(138.6157f, 3.429574f, 38.52772f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN3s.Add(enAi);
			rstxishu += 0.08f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN4, new Vector3(141.5153f, 3.806769f, 32.82262f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN4s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN4, new Vector3(141.5153f, 3.429574f, 38.52772f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN4s.Add(enAi);
			rstxishu += 0.12f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN5, new Vector3(133.221f, 3.733429f, 27.53248f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN5, new Vector3(133.221f, 3.733429f, 42.42873f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN5s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN5, new Vector3(133.221f, 3.733429f, 38.52772f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN5s.Add(enAi);
			rstxishu += 0.12f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN6, new Vector3(139.9053f, 3.004532f, 39.05531f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN6s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN6, new Vector3(152.7233f, 3.004532f, 32.05401f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			rstxishu += 0.12f;
			EN6s.Add(enAi);
		}
		// From here the spawns move to the two other camps, beside the third and fourth farm
		// clusters.
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(107.1377f, 3.25f, 114.9698f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN1s.Add(enAi);
			rstxishu += 0.03f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(106.1377f, 1.963674f, 115.9698f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(105.1377f, 3.25f, 113.9698f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN2s.Add(enAi);
			rstxishu += 0.05f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN3, new Vector3(111.2811f, 3.429574f, 111.0079f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN3s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(76.05347f, 2.871888f, 4.432674f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(62.94541f, 2.871888f, 6.517466f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN1s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN1, new Vector3(65.94541f, 3.25f, 4.517466f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN1s.Add(enAi);
			rstxishu += 0.03f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(70.06032f, 1.588151f, 6.354007f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN2s.Add(enAi);
		if (UnityEngine.Random.Range(0, 10) < 3)
		{
			enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN2, new Vector3(73.06032f, 3.25f, 8.354007f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
			enemy1.Lv = Global.getRandomLv(15);
			enAi = enemy1.GetComponent<AI>();
			EN2s.Add(enAi);
			rstxishu += 0.05f;
		}
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN3, new Vector3(63.39115f, 3.429574f, 2.320833f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN3s.Add(enAi);
		enemy1 = ((GameObject)UnityEngine.Object.Instantiate(EN6, new Vector3(68.94672f, 2.812076f, 1.123633f), Quaternion.identity)).GetComponent<CharecterBaseScript>();
		enemy1.Lv = Global.getRandomLv(15);
		enAi = enemy1.GetComponent<AI>();
		EN6s.Add(enAi);
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Polls the end conditions every 0.1 s by restarting itself. Victory needs Global.enemy to
	/// hold only Swordsman, HammerThrower, Cavalry or Crystal units, so an empty enemy list also
	/// counts as a win; defeat needs all three spawned heroes at zero HP or below. Victory is
	/// tested first, so if both hold in one poll the level is won.
	/// </summary>
	private System.Collections.IEnumerator levelOver()
	{
		yield return new WaitForSeconds(0.1f);
		int most = 0;
		foreach (CharecterBaseScript ttt in Global.enemy)
		{
			// most only records whether one enemy outside these kinds exists; the loop stops at
			// the first one found.
			if (ttt.Chartcer != CharecterEnum.Swordsman && ttt.Chartcer != CharecterEnum.HammerThrower && ttt.Chartcer != CharecterEnum.Cavalry && ttt.Chartcer != CharecterEnum.Crystal)
			{
				most++;
				break;
			}
		}
		if (most == 0)
		{
			Global.iszhanting = true;
			Global.cancaozuo = false;
			foreach (CharecterBaseScript ttt in Global.enemy)
			{
				// Deals 99999 physical damage to every remaining enemy, the listed kinds included,
				// before the end sequence.
				ttt.behit(99999f, null, null, Resist.Physical);
			}
			// WaitForSeconds uses scaled time, so the 0.6 s wait at time scale 0.2 lasts about 3
			// real seconds while the field of view tweens to 10.
			Time.timeScale = 0.2f;
			iTween.ValueTo(base.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.3f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			Time.timeScale = 1f;
			// Zooms back out to Global.maxdistance at normal speed before the result screen.
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			// The shared flag allows only one result screen to be created, even if the end
			// sequence runs again.
			if (!Global.islevelOver)
			{
				Global.islevelOver = true;
				Victor victor = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Victor"))).GetComponent<Victor>();
				// Both rewards are scaled by rstxishu and truncated to int; for example, a base of
				// 400 with rstxishu near 1.05 gives about 420.
				int getMoney = (int)(Global.LevelOverGetMoney(250, 78) * rstxishu);
				int getExp = (int)(Global.LevelOverGetMoney(150, 108) * rstxishu);
				int averyExp = getExp;
				int jessieExp = getExp;
				int aaronExp = getExp;
				// A hero who died at least once gets 80% of the experience, truncated: 205 becomes
				// 164.
				if (Global.AveryDeath > 0)
				{
					averyExp = (int)(averyExp * 0.8);
				}
				if (Global.JessieDeath > 0)
				{
					jessieExp = (int)(jessieExp * 0.8);
				}
				if (Global.AaronDeath > 0)
				{
					aaronExp = (int)(aaronExp * 0.8);
				}
				// Five independent rolls out of 10000: below 50 (0.5%) calls getoverItems(1, 2),
				// 50-149 (1%) getoverItems(1, 1), 150-349 (2%) getoverItems(1, 0), otherwise
				// nothing. Each hit replaces itemlist, so victor.init receives the result of the
				// last hit, or an empty list if none hit.
				List<int> itemlist = new List<int>();
				for (int i = 0; i < 5; i++)
				{
					int roll = UnityEngine.Random.Range(0, 10000);
					if (roll < 50)
					{
						itemlist = Global.getoverItems(1, 2);
					}
					else if (roll < 150)
					{
						itemlist = Global.getoverItems(1, 1);
					}
					else if (roll < 350)
					{
						itemlist = Global.getoverItems(1, 0);
					}
				}
				victor.init(averyExp, jessieExp, aaronExp, getMoney, itemlist);
			}
		}
		else if (Avery.HPValue <= 0f && Jessie.HPValue <= 0f && Aaron.HPValue <= 0f)
		{
			// Defeat mirrors victory: controls are locked, each non-null unit in Global.myteam
			// takes 99999 damage, the same slow-motion zoom runs with a 0.5 s tween, and the Lose
			// prefab is created.
			Global.iszhanting = true;
			Global.cancaozuo = false;
			foreach (CharecterBaseScript ttt in Global.myteam)
			{
				if (ttt != null)
				{
					ttt.behit(99999f, null, null, Resist.Physical);
				}
			}
			Time.timeScale = 0.2f;
			iTween.ValueTo(base.gameObject, iTween.Hash("from", cm.cam.fieldOfView, "to", 10f, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			Time.timeScale = 1f;
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 10f, "to", Global.maxdistance, "time", 0.5f, "onUpdate", "HPBar1Tweenb", "EaseType", "easeInOutQuad"));
			yield return new WaitForSeconds(0.6f);
			if (!Global.islevelOver)
			{
				Global.islevelOver = true;
				UnityEngine.Object.Instantiate(Resources.Load("UI/Lose"));
			}
		}
		else
		{
			// Neither condition is met, so a fresh run waits another 0.1 s and checks again,
			// repeating until the level ends.
			StartCoroutine("levelOver");
		}
	}

	/// <summary>
	/// iTween calls this by name on each update with the current tweened value, through the
	/// onUpdate entries in levelOver; renaming it stops the zoom.
	/// </summary>
	private void HPBar1Tweenb(float val)
	{
		cm.cam.fieldOfView = val;
	}
}
