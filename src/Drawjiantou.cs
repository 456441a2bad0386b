using UnityEngine;

public class Drawjiantou : MonoBehaviour {

	GameObject jiantou;
	// Use this for initialization
	void Start () {
	
	}
	

}
