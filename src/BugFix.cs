/*
 * Holds scene references set in the Inspector: a camera, three characters, rally point boxes and
 * other objects. Start and Update do nothing, so the fields are only read by other scripts.
 */
using UnityEngine;
using System.Collections.Generic;
public class BugFix : MonoBehaviour {
	public string NowLevel;
	public CameraScript cm;
	
	
	public CharecterBaseScript Avery;
	public CharecterBaseScript Jessie;
	public CharecterBaseScript Aaron;
	public GameObject en1;
	public GameObject en2;
	public GameObject shoushi1;
	public List<BoxCollider> RallyPoint;
	
	AI enAi;
	GameObject dhk;
	
	public GameObject Temple;
	
	public GameObject Farm;
	
	// Use this for initialization
	void Start () {
	
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
}
