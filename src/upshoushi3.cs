/*
 * Bounces a pointer between its origin and a nearby point until the character Avery is running,
 * checked every 0.3 seconds, then hides it.
 */
using UnityEngine;
using System.Collections;

public class upshoushi3 : MonoBehaviour {
	Vector3 origin;
	public controlScript con;
	// Use this for initialization
	void Start () {
		origin = new Vector3(4.354568f,53.008f,-83.50348f);
		transform.localPosition = origin;
		step1 ();
		StartCoroutine ("checkshoushi3");
	}
	void step1(){
		transform.localPosition=origin;
		// step1 and step2 name each other as completion callbacks, so the half-second legs
		// alternate for as long as the object is active.
		iTween.MoveTo(gameObject,iTween.Hash("x",3.509177f,"y",41.65351f,"z",-63.83692,
		                                     "time",.5f,"EaseType","easeInOutQuad","onComplete","step2","islocal",true));
	}
	void step2(){
		iTween.MoveTo(gameObject,iTween.Hash("x",origin.x,"y",origin.y,"z",origin.z,
		                                     "time",.5f,"EaseType","easeInOutQuad","onComplete","step1","islocal",true));
	}
	IEnumerator checkshoushi3(){
		yield return new WaitForSeconds (.3f);
		if(con.Avery.currentStatus==CharecterStatusEnum.Run){
			gameObject.SetActive(false);
		}
		else{
			StartCoroutine ("checkshoushi3");
		}
		
	}
}
