using UnityEngine;

public class SelectFindground : MonoBehaviour {


	RaycastHit hit;
	Vector3 from;
	Vector3 dwon = new Vector3(0,-1,0);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		findgroundhight();
	}

	void findgroundhight(){
		from = new Vector3(transform.position.x, 30,transform.position.z);
		// Casts 50 units down from y=30, reaching y=-20. Mask 256 hits layer 8 only.
		Physics.Raycast (from,dwon,out hit,50,256);
		// The raycast result is ignored; on a miss, hit keeps its previous point.
		transform.position = new Vector3(transform.position.x, hit.point.y+0.2f,transform.position.z);
	}
}
