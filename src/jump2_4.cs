/*
 * Shifts whatever enters this trigger by the offset pos, added to its current world position.
 */
using UnityEngine;

public class jump2_4 : MonoBehaviour {
	public Vector3 pos;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		other.transform.position = new Vector3(other.transform.position.x + pos.x, other.transform.position.y + pos.y, other.transform.position.z + pos.z);
	}
}
