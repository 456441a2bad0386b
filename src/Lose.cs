/*
 * Shows the lose panel: flags the level as over, pops the panel in with a scale tween, plays its
 * sound if effects are enabled and logs a lose event with the level name. close loads the upgrade
 * scene and shrinks the panel.
 */
using UnityEngine;
using System.Collections.Generic;
public class Lose : MonoBehaviour {
	public GameObject MainContent;
	public Loading loading;
	void Awake() {
		Global.islevelOver = true;
		loading = GameObject.Find ("Loading").GetComponent<Loading> ();
	}
	void Start () {
		iTween.ScaleFrom (MainContent.gameObject, iTween.Hash("x", 0.01, "y", 0.01, "time", 0.6, "EaseType", "easeInOutExpo", "onComplete", "Behitdone", "onCompleteTarget", this.gameObject));
		if(Global.SoundEff)
		audio.Play ();


		
		Dictionary<string, string> dict = new Dictionary<string,string>();
		dict["Level"] = Application.loadedLevelName;
		MobclickAgent.onEvent("lose",dict);
	}
	public void close() {
		loading.loadSense (Senses.upgrade);
		iTween.ScaleTo (MainContent.gameObject, iTween.Hash("x", 0.01, "y", 0.01, "time", 0.3, "EaseType", "easeInOutExpo", "onComplete", "Closedone", "onCompleteTarget", this.gameObject));
	}
	void Closedone() {
		// Runs after the 0.3-second shrink tween and parks the panel far outside the view.
		transform.position = new Vector3(11111, 22222, 33333);

	} 
}
