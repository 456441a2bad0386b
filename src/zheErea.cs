/*
 * Trigger volume that messages objects on layers 10, 11 or 12 when they enter and when they leave.
 */
using UnityEngine;
public class zheErea : MonoBehaviour {

	void Start () {
	
	}

	/// <summary>
	/// SendMessage by default logs an error if the target has no matching method.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer==10||other.gameObject.layer==11||other.gameObject.layer==12){
			other.gameObject.SendMessage("ZheEreaturnSelected");
		}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.layer==10||other.gameObject.layer==11||other.gameObject.layer==12){
			other.gameObject.SendMessage("ZheEreaturnSturnNomal");
		}
	}
}
