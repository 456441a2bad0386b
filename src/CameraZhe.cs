/*
 * Copies cm's field of view to this object's camera every 0.05 seconds, in a coroutine that never
 * ends.
 */
using UnityEngine;
using System.Collections;

public class CameraZhe : MonoBehaviour {
	public Camera cm;
	void Start () {
		StartCoroutine( "detetZhe"   );
		
	}
	
	
	
	IEnumerator detetZhe(){
		while (true) {
			
			camera.fieldOfView = cm.fieldOfView;
			
			yield return new WaitForSeconds(0.05f);
		}
		
		
	}
}
