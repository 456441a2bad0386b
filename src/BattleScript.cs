using UnityEngine;

public class BattleScript : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		// The level prefab is loaded by name from Resources under Levels; a missing asset leaves
		// Instantiate with null.
		Instantiate (Resources.Load ("Levels/" + Global.NowLevel));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
