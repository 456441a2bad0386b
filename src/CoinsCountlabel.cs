/*
 * Keeps a UILabel showing Global.Coins by rewriting its text every 0.1 seconds in an endless
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class CoinsCountlabel : MonoBehaviour {

	private UILabel		mon;
	// Use this for initialization
	void Start () {
		mon=GetComponent<UILabel>();
		StartCoroutine("getmoney");
	}
	IEnumerator getmoney(){
	
		while(true){
			mon.text=Global.Coins.ToString();
			yield return new WaitForSeconds(0.1f);
		}
	}
}
