/*
 * Sets up the scene on wake: team A becomes the current team, the Daomi count of all four teams is
 * reset to zero, and the camera, character picker, loading screen, level and coins UI prefabs are
 * cloned in that order.
 */
using UnityEngine;
using LitJson;
using Pathfinding.Serialization.JsonFx;
public class BulidSense : MonoBehaviour {
	public GameObject levelprab;
	public GameObject CharecterPiker;
	public GameObject CoinsUI;
	public GameObject Loading;
	public GameObject MainCamera;
	
	
	// Use this for initialization
	void Awake () {
		
		Global.Team = TeamEnum.A;
		Global.Daomi[TeamEnum.A] =  0;
		Global.Daomi[TeamEnum.B] =  0;
		Global.Daomi[TeamEnum.C] =  0;
		Global.Daomi[TeamEnum.D] =  0;
		
		GameObject chara = (GameObject)Instantiate( MainCamera  );
		// Each clone drops the "(Clone)" suffix so that it keeps its prefab's name.
		chara.name =  chara.name.Replace("(Clone)","");
		
		GameObject chara1 = (GameObject)Instantiate( CharecterPiker  );
		chara1.name =  chara1.name.Replace("(Clone)","");
		
		
		
		
		GameObject chara2 = (GameObject)Instantiate( Loading  );
		chara2.name =  chara2.name.Replace("(Clone)","");
		
		
		GameObject levelw = (GameObject)Instantiate( levelprab  );
		levelw.name =  levelw.name.Replace("(Clone)","");
		
		
		GameObject chara4 = (GameObject)Instantiate( CoinsUI  );
		chara4.name =  chara4.name.Replace("(Clone)","");
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
