/*
 * Spawns the effect spawn system on wake and, on a fresh start, applies this level's camera bounds
 * and counts Global.PlayTime up from zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelScript : MonoBehaviour {
	
	public CameraScript cm;
    GameObject CFX_SpawnSystem;
	public Vector3 lowposition=new Vector3();
	public Vector3 highposition=new Vector3();
	

	void Awake(){
	
		Instantiate(Resources.Load("UI/CFX_SpawnSystem"));
	
	}

	// Use this for initialization
	void Start () {
		
		if(!ContineCam.iscontine){
		cm=(CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
		cm.setMaxPostion(lowposition,highposition);
		
		//开始记录时间
		Global.PlayTime=0;
		StartCoroutine("PlayTime");
		}
	}
	
	/// <summary>
	/// Loops until the component stops running, adding one to Global.PlayTime per elapsed second.
	/// </summary>
	IEnumerator PlayTime(){
		while(true){
			yield return new WaitForSeconds(1);
			Global.PlayTime++;
		}
		
	}

}
