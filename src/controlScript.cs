using UnityEngine;

/// <summary>
/// The world map's controller. A tap on the ground walks Avery there; the camera keeps its place behind him. Reaching
/// one of the map's enemies (each named after the level it leads to, shown once LevelUnlock reaches its chapter) stops
/// him and opens the encounter pop-up, with NowLevel, Monsters and pinjunLevel set for the fight. Avery and the camera
/// start at the saved heroVec3 and CamVec3, saved again when the map is left. isjiaocheng is set while the upgrade
/// tutorial runs, and the map takes no tap then.
/// </summary>
public class controlScript : MonoBehaviour {
	public CharecterBaseScript Avery;
	public bool isjiaocheng;
	public Camera cam;
	public LayerMask ground;
	public GameObject encounter;
	public GameObject[] enemies;
	public int[] unlockAt;
	public GameObject[] monsters;
	public GameObject walkHand;
	public GameObject equipHand;
	GameObject meeting;

	void Start () {
		Avery.transform.position = Global.heroVec3;
		cam.transform.position = Global.CamVec3;
		for (int i = 0; i < enemies.Length; i++) {
			enemies[i].SetActive(Global.LevelUnlock >= unlockAt[i]);
		}
		walkHand.SetActive(Global.LevelUnlock == 0);
		meeting = touching();
	}

	void Update () {
		// The bag's tutorial hand shows once, the first time the equipment opens after the first level.
		if (equipHand != null && Global.LevelUnlock == 1 && Global.EquipmentShopStatus == EquipmentAndShopStaus.Equipment) {
			equipHand.SetActive(true);
			equipHand = null;
		}
		RaycastHit hit;
		if (Global.cancaozuo && !isjiaocheng && Input.GetMouseButtonDown(0)
			&& Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, ground)) {
			Avery.runto(new Vector3(hit.point.x, Avery.transform.position.y, hit.point.z));
		}
		GameObject touched = touching();
		if (touched != null && touched != meeting && Global.cancaozuo) {
			meet(touched);
		}
		meeting = touched;
	}

	// The enemy Avery stands on, if any: the pop-up opens when he walks onto one, not for the one he stands on as the map opens.
	GameObject touching () {
		GameObject touched = null;
		foreach (GameObject e in enemies) {
			if (e.activeSelf && e.collider.bounds.Intersects(Avery.collider.bounds)) {
				touched = e;
			}
		}
		return touched;
	}

	void LateUpdate () {
		cam.transform.position = Avery.transform.position + (Global.CamVec3 - Global.heroVec3);
	}

	void meet (GameObject enemy) {
		Avery.NavAge.Stop(false);
		Avery.runDone();
		Avery.isrun = false;
		Avery.currentStatus = CharecterStatusEnum.Idle;
		Global.NowLevel = enemy.name;
		Global.Monsters = new System.Collections.Generic.List<GameObject>(monsters);
		Global.pinjunLevel = Global.getHerosPingjunLv();
		((GameObject)Instantiate(encounter)).GetComponentInChildren<ENEMIESENCOUNTEREDScript>().init(Global.pinjunLevel, Global.LevelOverGetMoney(250, 98), enemy.name.EndsWith("-8"));
	}

	void OnDestroy () {
		Vector3 offset = Global.CamVec3 - Global.heroVec3;
		Global.heroVec3 = Avery.transform.position;
		Global.CamVec3 = Global.heroVec3 + offset;
		ES2.Save(Global.heroVec3, "Global.heroVec3", Global.JiaMisettings);
		ES2.Save(Global.CamVec3, "Global.CamVec3", Global.JiaMisettings);
	}
}
