/*
 * Runs a scripted tutorial for one level as a chain of numbered steps: each step either opens a
 * dialogue box or starts a polling coroutine that waits for a game condition and then opens the
 * next dialogue. Each dialogue is created from the dhk prefab and given this object and the name
 * of the next step method, so the step order lives in those name strings and no step calls the
 * next one directly. The polls are self-restarting coroutines started by name: each pass yields,
 * then starts a fresh copy of itself and ends, which is why StopCoroutine with the same name ends
 * the whole chain. Shared state is the spawned Avery, the camera script and its pan component,
 * Global.cancaozuo, and the enemy references kept for the scripted ambush near the end.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class fesshoushi1 : MonoBehaviour
{
	/// <summary>
	/// Copied into Global.NowLevel in Start.
	/// </summary>
	public string NowLevel;
	public int allConisCount;
	/// <summary>
	/// Copied into Global.JBallCoins in Start.
	/// </summary>
	public int allCoins;
	/// <summary>
	/// Hint object destroyed by ck once Avery is selected or running, or by OnTriggerEnter when
	/// Avery reaches this trigger.
	/// </summary>
	public GameObject s;
	/// <summary>
	/// Dialogue box prefab, loaded from Resources in Start; every dialogue in the chain is an
	/// instance of it.
	/// </summary>
	GameObject dhk;
	public CameraScript cm;

	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;

	public GameObject JessieTep;

	/// <summary>
	/// Pan component on the main camera; its idealPos is set to the same x and z as each scripted
	/// camera tween, with y at 65, the height also used in every setMaxPostion bound.
	/// </summary>
	private TBPan tbpan;

	public GameObject shoushi2;
	public GameObject shoushi3;
	public GameObject shoushi4;
	public GameObject shoushi5;
	public GameObject shoushi6;
	public GameObject shoushi7;
	public GameObject shoushi8;
	public GameObject shoushi9;
	public GameObject zhangai1;
	public GameObject zhangai2;
	public GameObject zhangai3;
	public GameObject zhangai1Z;
	public GameObject zhangai3Z;
	public GameObject LeftDaoyu;
	public GameObject en1;
	public GameObject en2;

	public GameObject Temple;
	public GameObject Farm;

	private CharecterBaseScript tepcharcter;

	/// <summary>
	/// Field of view recorded in step4; checkcam treats any change from it as the player having
	/// zoomed.
	/// </summary>
	private float oricamveiw;

	private Vector3 originCam;

	private TempleUI tepui;

	private GameObject tempui;

	private Vector3 origincam;

	/// <summary>
	/// Field of view saved before the ambush zoom to 26, and tweened back to in step18.
	/// </summary>
	private float originvew;

	/// <summary>
	/// The first four ambush enemies, kept so step18done can give them targets and checkAveryDeath
	/// can send them back to their spawn points.
	/// </summary>
	private CharecterBaseScript enno1;
	private CharecterBaseScript enno2;
	private CharecterBaseScript enno3;
	private CharecterBaseScript enno4;

	/// <summary>
	/// The en2 enemy from the ambush; checkEn2Live keeps its HP from going below 15 while Avery is
	/// alive.
	/// </summary>
	private CharecterBaseScript en2no1;

	// Use this for initialization
	void Start ()
	{
		// Level name, coin count, team A and the Daomi counts of teams A to D are reset here
		// before anything else runs.
		Global.NowLevel = NowLevel;
		Global.JBallCoins = allCoins;
		Global.Team = TeamEnum.A;

		Global.Daomi [TeamEnum.A] = 0;
		Global.Daomi [TeamEnum.B] = 0;
		Global.Daomi [TeamEnum.C] = 0;
		Global.Daomi [TeamEnum.D] = 0;


		// Avery is assigned a prefab in the inspector; the clone spawned here replaces that
		// reference below, so every later use of Avery acts on the scene instance.
		GameObject Averyg = (GameObject)GameObject.Instantiate (Avery.gameObject, new Vector3 (-31.5289f, 3.25f, -19.44401f), Quaternion.identity);

		GameObject farm = (GameObject)GameObject.Instantiate (Farm, new Vector3 (45.33664f, 0.00f, 50.49896f), Quaternion.identity);

		Avery = Averyg.GetComponent<CharecterBaseScript> ();

		cm = (CameraScript)GameObject.Find ("MainCamera").GetComponent ("CameraScript");

		tbpan = cm.GetComponent<TBPan> ();

		// The camera bounds are narrowed here and widened step by step as the tutorial opens new
		// areas.
		cm.setMaxPostion (new Vector3 (-38.00f, 65.00f, -87.00f), new Vector3 (-17.03647f, 65.00f, -63.80002f));

		dhk = (GameObject)Resources.Load ("UI/DHK");

		// The zoom hint is parked at x 1500.4501, outside the play area, until step4 moves it to x
		// 15.45008.
		shoushi3.transform.position = new Vector3 (1500.4501f, 9.829967f, -10.65247f);

		// Both polls run from the start: ck clears the first hint, and checkAveryLive keeps Avery
		// alive until the ambush in checkteleportClose stops it.
		StartCoroutine ("ck");

		StartCoroutine ("checkAveryLive");
	}

	/// <summary>
	/// Every 0.05 s raises Avery's HP back to 10 if it has fallen to 10 or lower, so Avery cannot
	/// die in the early steps.
	/// </summary>
	IEnumerator checkAveryLive ()
	{
		if (Avery.HPValue <= 10.00f) {
			Avery.HPValue = 10.00f;
		}

		yield return new WaitForSeconds (0.05f);
		StartCoroutine ("checkAveryLive");
	}



	/// <summary>
	/// Polls every 0.5 s; the first time Avery is selected or running while s still exists, s is
	/// destroyed and the chain is stopped by name.
	/// </summary>
	IEnumerator ck ()
	{
		if (Avery.currentStatus == CharecterStatusEnum.Selected || Avery.currentStatus == CharecterStatusEnum.Run) {

			if (s != null) {
				Destroy (s);
				StopCoroutine ("ck");
			}

		}


		yield return new WaitForSeconds (0.5f);
		StartCoroutine ("ck");

	}

	/// <summary>
	/// Runs as a coroutine, which Unity allows for this message, so it can wait 1 s after Avery
	/// enters before opening the first dialogue, whose end leads to step1.
	/// </summary>
	IEnumerator OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Avery") {
			if (s != null) {
				
				Destroy (s);
			}

			yield return new WaitForSeconds (1f);

			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();

			d.nameLocalize.gameObject.SetActive (false);
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_1");
			d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step1", -1);

			// Moving the trigger to (1000, 1000, 1000) keeps Avery from entering it again and
			// restarting the dialogue.
			transform.position = new Vector3 (1000, 1000, 1000);
			// One level 1 en1 enemy is spawned here; checkEn1 later waits for every object tagged
			// C to be gone.
			tepcharcter = ((GameObject)GameObject.Instantiate (en1, new Vector3 (12, 3.25f, -2f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			tepcharcter.Lv = 1;
		}

	}

	void step1 ()
	{

		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_2");
		d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step2", -1);

	}

	/// <summary>
	/// Sends Avery forward, widens the camera bounds to the next area and glides the camera there
	/// over 1.5 s; step2done runs when iTween finishes the move.
	/// </summary>
	void step2 ()
	{
	

		Avery.runto (new Vector3 (-7.00f, 3.230011f, -5.00f), 0, false);

		cm.setMaxPostion (new Vector3 (-12.33255f, 65.00f, -87.00f), new Vector3 (10.23362f, 65.00f, -65.67722f));

		// Cleared for the length of the scripted camera move and set again in step2done; steps 7,
		// 8, 18 and the ambush in checkteleportClose follow the same pairing.
		Global.cancaozuo = false;
		iTween.MoveTo (cm.gameObject, iTween.Hash ("x", 4.701468f, "z", -70.70737f, "time", 1.5f, "EaseType", "easeInOutQuad", "onComplete", "step2done", "onCompleteTarget", this.gameObject));

		tbpan.idealPos = new Vector3 (4.701468f, 65.00f, -70.70737f);
	
	}

	void step2done ()
	{
		Global.cancaozuo = true;
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
	
		dia.Add ("level1_1_3");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step3", -1);


		StartCoroutine ("ck1");
	}

	/// <summary>
	/// Hides the shoushi2 hint once Avery has any target, polling every 0.5 s until then.
	/// </summary>
	IEnumerator ck1 ()
	{
		if (Avery.targetGameobject != null) {
			shoushi2.SetActive (false);
			StopCoroutine ("ck1");
		}

		yield return new WaitForSeconds (0.5f);
		StartCoroutine ("ck1");
	}


	/// <summary>
	/// Shows the hint and waits for the first enemy to be cleared before the dialogue that leads to
	/// step31.
	/// </summary>
	void step3 ()
	{
		shoushi2.SetActive (true);
		StartCoroutine ("checkEn1");

	}


	/// <summary>
	/// Polls every 0.5 s while any object tagged C exists; when none is left it opens the next
	/// dialogue once and the chain ends.
	/// </summary>
	IEnumerator checkEn1 ()
	{
		if (GameObject.FindGameObjectsWithTag ("C").Length > 0) {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkEn1");
		} else {
			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_4");
			d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step31", -1);
		}
	}

	/// <summary>
	/// Spawns two more en1 enemies, each with a pooled death effect, while checkJinbi runs.
	/// </summary>
	void step31 ()
	{
		StartCoroutine ("checkJinbi");
		GameObject boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
		boom.transform.position = new Vector3 (22.6018f, 3.250f, 28.21725f);

		GameObject.Instantiate (en1, new Vector3 (22.6018f, 3.250f, 28.21725f), Quaternion.identity);

		boom.transform.position = new Vector3 (20.25901f, 3.250f, 16.48825f);
		GameObject.Instantiate (en1, new Vector3 (20.25901f, 3.250f, 16.48825f), Quaternion.identity);



	}


	/// <summary>
	/// If Avery is still left of x = -10 it is sent back toward the fight area; otherwise the
	/// zhangai barriers are switched. In both cases the dialogue leading to step4 opens 0.1 s
	/// later.
	/// </summary>
	IEnumerator checkJinbi ()
	{
		if (Avery.transform.position.x < -10) {
			Avery.runto (new Vector3 (10f, 3.230011f, -2.156276f), 0, false);
		} else {

			zhangai1.SetActive (false);
			zhangai1Z.SetActive (true);
			zhangai3.SetActive (true);
		}


		yield return new WaitForSeconds (0.1f);
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_5");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step4", -1);
	
	}

	/// <summary>
	/// Brings the zoom hint into view and records the current field of view so checkcam can spot a
	/// zoom.
	/// </summary>
	void step4 ()
	{

		//Watch this area.
		shoushi3.transform.position = new Vector3 (15.45008f, 9.829967f, -10.65247f);
		oricamveiw = cm.cam.fieldOfView;

		StartCoroutine ("checkcam");
	}

	/// <summary>
	/// Checks once a second until the field of view differs from the value stored in step4. Then
	/// the hint is parked again, and 3 s later the camera bounds widen, the barriers are set the
	/// same way as in checkJinbi and the dialogue leading to step6 opens.
	/// </summary>
	IEnumerator checkcam ()
	{
		if (oricamveiw == cm.cam.fieldOfView) {

			yield return new WaitForSeconds (1f);
			StartCoroutine ("checkcam");
		} else {
			shoushi3.transform.position = new Vector3 (1500.4501f, 9.829967f, -10.65247f);


			yield return new WaitForSeconds (3f);

			cm.setMaxPostion (new Vector3 (9.567659f, 65.00f, -69.47567f), new Vector3 (28.72408f, 65.00f, -20.83656f));

			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_7");
			d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step6", -1);
			zhangai1.SetActive (false);
			zhangai1Z.SetActive (true);
			zhangai3.SetActive (true);
		}

	}

	void step5 ()
	{
		
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_8");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step6", -1);
	}

	/// <summary>
	/// Shows the pan hint and records the camera position as the baseline for checkcamMove.
	/// </summary>
	void step6 ()
	{
		shoushi4.SetActive (true);

		originCam = cm.transform.position;

		StartCoroutine ("checkcamMove");
	}

	/// <summary>
	/// Both coordinates are cut to whole numbers before comparing, so a move from x 4.7 to 4.9
	/// still reads as 4 and is ignored, while 4.7 to 5.2 reads as 4 to 5 and counts. Only x and y
	/// are compared; z is not. While unchanged it retries every second and yield break ends this
	/// pass.
	/// </summary>
	IEnumerator checkcamMove ()
	{
		if ((int)originCam.x == (int)cm.transform.position.x) {
			
			if ((int)originCam.y == (int)cm.transform.position.y) {


				yield return new WaitForSeconds (1f);
				StartCoroutine ("checkcamMove");
				yield break;


			}

		}

		// Reached as soon as x or y differs; the hint stays visible 2 s more before the two-line
		// dialogue that leads to step7.
		yield return new WaitForSeconds (2f);
		shoushi4.SetActive (false);
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_9");
		dia.Add ("level1_1_10");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step7", -1);

	}

	/// <summary>
	/// Locks input with cancaozuo and moves the camera over 1 s; step7done unlocks it and starts
	/// waiting for the enemies to be cleared.
	/// </summary>
	void step7 ()
	{
		Global.cancaozuo = false;
		iTween.MoveTo (cm.gameObject, iTween.Hash ("x", 15.06765f, "z", -62.27571f, "time", 1f, "EaseType", "easeInOutQuad", "onComplete", "step7done", "onCompleteTarget", this.gameObject));
		tbpan.idealPos = new Vector3 (15.06765f, 65.00f, -62.27571f);
	}

	void step7done ()
	{
		Global.cancaozuo = true;
		StartCoroutine ("checkEn2");

	}

	/// <summary>
	/// Waits for every object tagged C to be gone, then hands off to jinbi2, which waits for the
	/// coins.
	/// </summary>
	IEnumerator checkEn2 ()
	{
		if (GameObject.FindGameObjectsWithTag ("C").Length > 0) {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkEn2");
		} else {
			
			StartCoroutine ("jinbi2");
		}
	}

	/// <summary>
	/// Polls every 0.5 s until no object tagged Coins remains. Then it widens the camera bounds to
	/// the farm area, moves the camera there with input locked, and sends Avery toward the farm;
	/// step8done follows the tween.
	/// </summary>
	IEnumerator jinbi2 ()
	{
		if (GameObject.FindGameObjectsWithTag ("Coins").Length > 0) {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("jinbi2");
		} else {
			cm.setMaxPostion (new Vector3 (40.41432f, 65.00f, -20.87692f), new Vector3 (72.02125f, 65.00f, -10.37692f));
			Global.cancaozuo = false;
			iTween.MoveTo (cm.gameObject, iTween.Hash ("x", 46.81042f, "z", -19.95091f, "time", 1f, "EaseType", "easeInOutQuad", "onComplete", "step8done", "onCompleteTarget", this.gameObject));
			tbpan.idealPos = new Vector3 (46.81042f, 65.00f, -19.95091f);


			Avery.runto (new Vector3 (39.37621f, 3.230011f, 43.71807f), 0, false);
		}

	}


	void step8done ()
	{
		//参观ing..
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_11");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step8", -1);
	}

	/// <summary>
	/// Restores input that jinbi2 cleared before the farm camera move.
	/// </summary>
	void step8 ()
	{
		Global.cancaozuo = true;
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_12");
		d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step9", -1);
	}

	void step9 ()
	{
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_13");
		dia.Add ("level1_1_14");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step10", -1);
	}

	/// <summary>
	/// Shows the farm hint; checkopyy hides it and waits for Avery to start occupying.
	/// </summary>
	void step10 ()
	{
		shoushi5.SetActive (true);
		StartCoroutine ("checkopyy");
	}

	/// <summary>
	/// Hides the hint whenever Avery's target is an object named farm, and advances only once
	/// Avery's status is Occupy, then waits 2 s before the dialogue to step11. Otherwise it polls
	/// every 0.5 s.
	/// </summary>
	IEnumerator checkopyy ()
	{
		if (Avery.targetGameobject != null &&  Avery.targetGameobject.name == "farm") {
			shoushi5.SetActive (false);
		}


		if (Avery.currentStatus == CharecterStatusEnum.Occupy) {



			yield return new WaitForSeconds (2f);

			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_15");
			d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step11", -1);


		} else {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkopyy");
		}

	}

	void step11 ()
	{
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_16");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step12", -1);

	}

	void step12 ()
	{
		
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_17");
		d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step13", -1);

	}

	void step13 ()
	{

		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_18");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step14", -1);

	}

	void step14 ()
	{
		StartCoroutine ("checkUnopyy");
	}

	/// <summary>
	/// Waits every 0.5 s while Avery stays in Occupy; 3 s after Avery leaves it the dialogue to
	/// step15 opens.
	/// </summary>
	IEnumerator checkUnopyy ()
	{
		if (Avery.currentStatus == CharecterStatusEnum.Occupy) {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkUnopyy");
		} else {


			yield return new WaitForSeconds (3f);
			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_19");
			d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step15", -1);

		}

	}

	/// <summary>
	/// Opens the dialogue to step16 and raises the Temple at (55.5999, 0, 40.32) with a pooled
	/// spawn effect placed 3 units above it.
	/// </summary>
	void step15 ()
	{
		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_20");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step16", -1);
		GameObject boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_Born, true);
		boom.transform.position = new Vector3 (55.59990f, 3.000000f, 40.31998f);
		GameObject temp = (GameObject)Instantiate (Temple, new Vector3 (55.59990f, 0.0001239777f, 40.31998f), Quaternion.identity);

	}

	void step16 ()
	{
		shoushi6.SetActive (true);
		StartCoroutine ("checkgoTempel");
	}


	/// <summary>
	/// Waits for Avery to target an object named teleport1, then hides the hint and starts waiting
	/// for Avery to occupy it.
	/// </summary>
	IEnumerator checkgoTempel ()
	{
		if (Avery.targetGameobject != null && Avery.targetGameobject.name == "teleport1") {
			shoushi6.SetActive (false);
			StartCoroutine ("checkUnopyy1");
		} else {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkgoTempel");
		}

	}

	/// <summary>
	/// The opposite test to checkUnopyy: it waits while Avery is not occupying. Once Avery
	/// occupies, after 3 s the camera moves, the two-line dialogue to step17 opens, the barriers
	/// are switched and LeftDaoyu is destroyed.
	/// </summary>
	IEnumerator checkUnopyy1 ()
	{
		if (Avery.currentStatus != CharecterStatusEnum.Occupy) {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkUnopyy1");
		} else {


			yield return new WaitForSeconds (3f);
			iTween.MoveTo (cm.gameObject, iTween.Hash ("x", 54.0104f, "z", -16.85091f, "time", 1.5f, "EaseType", "easeInOutQuad"));
			tbpan.idealPos = new Vector3 (54.0104f, 65.00f, -16.85091f);

			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_21");
			dia.Add ("level1_1_22");
			d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step17", -1);

			zhangai3.SetActive (true);
			zhangai3Z.SetActive (true);

			zhangai2.SetActive (false);
			zhangai1Z.SetActive (false);
			Destroy (LeftDaoyu);
		}
	}

	void step17 ()
	{
		StartCoroutine ("checkUnopyy2");
	}

	/// <summary>
	/// Waits for Avery to leave Occupy, then shows the shoushi7 hint and starts checkteleport.
	/// </summary>
	IEnumerator checkUnopyy2 ()
	{
		if (Avery.currentStatus == CharecterStatusEnum.Occupy) {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkUnopyy2");
		} else {
			shoushi7.SetActive (true);
			StartCoroutine ("checkteleport");
		}

	}


	/// <summary>
	/// Polls every 0.5 s until an object named TempleUI exists. After that, while no object named
	/// Swordsman exists it swaps the shoushi7 hint for shoushi8 and keeps polling; once one exists
	/// it sets A1.isdongjie and starts checkteleportClose without restarting this chain. Any pass
	/// that finds TempleUI, including the waiting ones, ends by sending Avery to (51.65, 3.23,
	/// 40.67).
	/// </summary>
	IEnumerator checkteleport ()
	{


		tempui = GameObject.Find ("TempleUI");
		if (tempui != null)
		{
			tepui = tempui.GetComponent<TempleUI> ();
		
			if (GameObject.Find ("Swordsman") != null)
			{

				tepui.A1.isdongjie = true;

				StartCoroutine ("checkteleportClose");

			}
			else
			{
				shoushi7.SetActive (false);
				shoushi8.SetActive (true);

				yield return new WaitForSeconds (0.5f);
				StartCoroutine ("checkteleport");

			}

			Avery.runto (new Vector3 (51.64623f, 3.23f, 40.67088f), 0.0f, false);

		}
		else
		{

			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkteleport");

		}
	}

	/// <summary>
	/// iTween ValueTo calls this by name on each update with the tweened value, which is written
	/// straight into the camera's field of view.
	/// </summary>
	void HPBar0Tween (float val)
	{
		cm.cam.fieldOfView = val;
	}

	/// <summary>
	/// Polls every 0.5 s until the temple UI reports toclose, then runs the ambush: nine enemies
	/// appear 0.2 s apart, each with a pooled death effect, while the camera moves in and zooms to
	/// 26.
	/// </summary>
	IEnumerator checkteleportClose ()
	{
		if (tepui.toclose)
		{
		
			Global.cancaozuo = false;


			// The field of view saved here is what step18 tweens back to after the zoom.
			origincam = cm.transform.position;
			originvew = cm.cam.fieldOfView;

			shoushi8.SetActive (false);
			tepui.A1.isdongjie = false;
			tepui.A2.isdongjie = false;
			tepui.A3.isdongjie = false;
			// Avery's HP floor ends here, so Avery can lose all HP in the fight that step18done
			// starts.
			StopCoroutine ("checkAveryLive");
			cm.setMaxPostion (new Vector3 (53.49995f, 65.00f, -69.87692f), new Vector3 (72.02125f, 65.00f, -10.37692f));

			GameObject boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (62.53365f, 3.250000f, 27.93830f);
			// Only the first four en1 enemies and the en2 enemy are kept in fields; the other four
			// en1 spawns are not referenced again.
			enno1 = ((GameObject)GameObject.Instantiate (en1, new Vector3 (62.53365f, 3.250000f, 27.93830f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			yield return new WaitForSeconds (0.2f);
			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (66.54209f, 3.250000f, 18.40000f);
			enno2 = ((GameObject)GameObject.Instantiate (en1, new Vector3 (66.54209f, 3.250000f, 18.40000f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();

			iTween.MoveTo (cm.gameObject, iTween.Hash ("x", 58.14433f, "z", -44.17607f, "time", 1.5f, "EaseType", "easeInOutQuad"));
			tbpan.idealPos = new Vector3 (58.14433f, 65.00f, -44.17607f);
			// Tweens from the current field of view to 26 over 1.5 s, the same time as the camera
			// move, through HPBar0Tween.
			iTween.ValueTo (this.gameObject, iTween.Hash ("from", cm.cam.fieldOfView, "to", 26f, "time", 1.5f, "onUpdate", "HPBar0Tween", "EaseType", "easeInOutQuad"));

			yield return new WaitForSeconds (0.2f);
			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (71.68840f, 3.250000f, 20.30000f);
			enno3 = ((GameObject)GameObject.Instantiate (en1, new Vector3 (71.68840f, 3.250000f, 20.30000f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			yield return new WaitForSeconds (0.2f);
			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (66.21088f, 3.250000f, 23.90000f);
			enno4 = ((GameObject)GameObject.Instantiate (en1, new Vector3 (66.21088f, 3.250000f, 23.90000f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();

			yield return new WaitForSeconds (0.2f);
			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (56.78024f, 3.250000f, 22.50000f);
			GameObject.Instantiate (en1, new Vector3 (56.78024f, 3.250000f, 22.50000f), Quaternion.identity);
			yield return new WaitForSeconds (0.2f);
			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (61.77658f, 3.250000f, 21.10000f);
			GameObject.Instantiate (en1, new Vector3 (61.77658f, 3.250000f, 21.10000f), Quaternion.identity);
			yield return new WaitForSeconds (0.2f);
			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (65.77658f, 3.250000f, 15.10000f);
			GameObject.Instantiate (en1, new Vector3 (65.77658f, 3.250000f, 15.10000f), Quaternion.identity);
			yield return new WaitForSeconds (0.2f);


			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (64.77658f, 3.250000f, 13.10000f);
			GameObject.Instantiate (en1, new Vector3 (64.77658f, 3.250000f, 13.10000f), Quaternion.identity);
			yield return new WaitForSeconds (0.2f);



			boom = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
			boom.transform.position = new Vector3 (62.27140f, 3.250000f, 12f);
			en2no1 = ((GameObject)GameObject.Instantiate (en2, new Vector3 (62.27140f, 3.250000f, 12f), Quaternion.identity)).GetComponent<CharecterBaseScript> ();
			// The 1.4 s wait lets the zoom and camera tween finish before input returns and the
			// dialogue to step18 opens.
			yield return new WaitForSeconds (1.4f);
			Global.cancaozuo = true;

			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_23");
			d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step18", -1);
		} else
		{

			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("checkteleportClose");

		}


	}

	/// <summary>
	/// Moves the camera back and tweens the field of view from 26 to the value saved in
	/// checkteleportClose; step18done runs when the zoom-out finishes.
	/// </summary>
	void step18 ()
	{
		Global.cancaozuo = false;
		iTween.MoveTo (cm.gameObject, iTween.Hash ("x", 55.49994f, "z", -26.70090f, "time", 1.5f, "EaseType", "easeInOutQuad"));
		tbpan.idealPos = new Vector3 (55.49994f, 65.00f, -26.70090f);
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 26, "to", originvew, "time", 1.5f, "onUpdate", "HPBar0Tween", "EaseType", "easeInOutQuad", "onComplete", "step18done"));
	}


	/// <summary>
	/// Three enemies are sent at the object named Swordsman, and the fourth plus the en2 enemy at
	/// Avery; then the en2 HP floor and the watch for Avery's death start together.
	/// </summary>
	void step18done ()
	{
		Global.cancaozuo = true;

		enno1.attack (GameObject.Find ("Swordsman"));
		enno2.attack (GameObject.Find ("Swordsman"));
		enno3.attack (GameObject.Find ("Swordsman"));
		enno4.attack (Avery.gameObject);
		en2no1.attack (Avery.gameObject);



		StartCoroutine ("checkEn2Live");

		StartCoroutine ("checkAveryDeath");
	}

	/// <summary>
	/// Every 0.02 s raises the en2 enemy's HP back to 15 if it has fallen that low, so it cannot be
	/// killed while this runs; checkAveryDeath stops it.
	/// </summary>
	IEnumerator checkEn2Live ()
	{
		if (en2no1.HPValue <= 15.00f) {
			en2no1.HPValue = 15.00f;
		}

		yield return new WaitForSeconds (0.02f);
		StartCoroutine ("checkEn2Live");
	}

	/// <summary>
	/// Polls every 0.05 s until Avery's HP reaches 0 or less. Then the en2 HP floor stops, the
	/// enemies walk back to their spawn points, and 2 s later the dialogue to step19 opens while
	/// Jessie is spawned and walks in.
	/// </summary>
	IEnumerator checkAveryDeath ()
	{
		if (Avery.HPValue <= 0.000f) { //死亡发生

			StopCoroutine ("checkEn2Live");

			// The first three are checked for null because they may already be gone after the
			// fight; the last two are used without a check.
			if (enno1 != null) enno1.runto (new Vector3 (62.53365f, 3.250000f, 25.93830f), 0, false);
			if (enno2 != null) enno2.runto (new Vector3 (66.54209f, 3.250000f, 18.40000f), 0, false);
			if (enno3 != null) enno3.runto (new Vector3 (71.68840f, 3.250000f, 20.30000f), 0, false);
			enno4.runto (new Vector3 (66.21088f, 3.250000f, 23.90000f), 0, false);
			en2no1.runto (new Vector3 (62.27140f, 3.250000f, 12f), 0, false);

			yield return new WaitForSeconds (2f);

			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_24");
			d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step19", -1);


			GameObject jtep = (GameObject)Instantiate (JessieTep, new Vector3 (24.92516f, 3.23f, 40.98972f), Quaternion.identity);
			Jessie = jtep.GetComponent<CharecterBaseScript> ();
			Jessie.runto (new Vector3 (48.51224f, 3.23f, 44.356f), 0, false);


			StartCoroutine ("checkJessie");
		} else {
			yield return new WaitForSeconds (0.05f);
			StartCoroutine ("checkAveryDeath");
		}



	}

	IEnumerator checkJessie ()
	{
		// Floors Jessie's HP at 13 every 0.05 s, so later damage is held as well.
		if (Jessie.HPValue <= 13.00f) {
			Jessie.HPValue = 13.00f;
		
		}
		yield return new WaitForSeconds (0.05f);
		StartCoroutine ("checkJessie");


	}

	void step19 ()
	{

		GameObject taldo = (GameObject)Instantiate (dhk);
		duihuakuang d = taldo.GetComponent<duihuakuang> ();
		ArrayList dia = new ArrayList ();
		dia.Add ("level1_1_25");
		dia.Add ("level1_1_26");
		d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step20", -1);

	}

	/// <summary>
	/// Avery's layer is set to 0 while the player clears the enemies; checkallClear sets it back to
	/// 25 when they are gone.
	/// </summary>
	void step20 ()
	{
		//只要将敌人杀死即可。
		Avery.gameObject.layer = 0;
		StartCoroutine ("checkallClear");
	}

	/// <summary>
	/// Checks every 0.05 s for objects tagged C; 1.5 s after none remain, Avery's layer returns to
	/// 25 and the dialogue to step21 opens.
	/// </summary>
	IEnumerator checkallClear ()
	{
		if (GameObject.FindGameObjectsWithTag ("C").Length > 0) {
			yield return new WaitForSeconds (0.05f);
			StartCoroutine ("checkallClear");
		} else {
			yield return new WaitForSeconds (1.5f);
			Avery.gameObject.layer = 25;
			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_27");
			d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step21", -1);
		}
	}

	void step21 ()
	{
		shoushi9.SetActive (true);
		StartCoroutine ("checkJessieRe");
	}


	/// <summary>
	/// Polls every 0.01 s until Jessie's target is the Avery object, then hides the hint and opens
	/// the dialogue to step22.
	/// </summary>
	IEnumerator checkJessieRe ()
	{
		if (Jessie.targetGameobject == Avery.gameObject) {
			shoushi9.SetActive (false);
			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_28");
			d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step22", -1);
		} else {
			yield return new WaitForSeconds (0.01f);
			StartCoroutine ("checkJessieRe");
		}
	}

	void step22 ()
	{
		StartCoroutine ("checkJessieAssist");
	}

	/// <summary>
	/// Waits, checking every 0.1 s, for Jessie's status to become Occupy before the dialogue to
	/// step23.
	/// </summary>
	IEnumerator checkJessieAssist ()
	{
		if (Jessie.currentStatus == CharecterStatusEnum.Occupy) {
			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_29");
			d.init (CharecterEnum.Avery, dia, string.Empty, this.gameObject, "step23", -1);
		} else {
			yield return new WaitForSeconds (0.1f);
			StartCoroutine ("checkJessieAssist");
		}
	}

	void step23 ()
	{
		StartCoroutine ("checkAveryAssisted");
	}

	/// <summary>
	/// Waits for Avery's layer to differ from 25; this class never moves it off 25 after
	/// checkallClear, so the final dialogue to step24 opens only once other code changes it.
	/// </summary>
	IEnumerator checkAveryAssisted ()
	{
		if (Avery.gameObject.layer != 25) {
			yield return new WaitForSeconds (1f);
			GameObject taldo = (GameObject)Instantiate (dhk);
			duihuakuang d = taldo.GetComponent<duihuakuang> ();
			ArrayList dia = new ArrayList ();
			dia.Add ("level1_1_30");
			d.init (CharecterEnum.Jessie, dia, string.Empty, this.gameObject, "step24", -1);
		} else {
			yield return new WaitForSeconds (0.1f);
			StartCoroutine ("checkAveryAssisted");
		}
	}
}
