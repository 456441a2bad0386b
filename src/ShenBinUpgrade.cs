/*
 * Shows a modal upgrade panel by disabling every UICamera and raising its own camera above the
 * highest depth. On close, it hands input back to the highest remaining camera and destroys
 * itself.
 */
using UnityEngine;

public class ShenBinUpgrade : MonoBehaviour {
	public GameObject pn;
	public UICamera uic;
	private UICamera[] Array;
	private Camera uca;
	/// <summary>
	/// Starts at 0, so the panel camera's depth is always at least 1.
	/// </summary>
	private float max;
	// Use this for initialization
	void Start () {
		Array=(UICamera[])FindObjectsOfType(typeof(UICamera));
		foreach(UICamera cma in Array){
			if(cma.camera.depth>max){
				max=cma.camera.depth;
			}
			cma.enabled=false;
		}
		uic.enabled=true;
		uca = uic.camera;
		uca.depth = max + 1; 
		// Stays false while the panel is open, and Behitdone may restore it.
		Global.cancaozuo = false;
		iTween.ScaleFrom(pn.gameObject,iTween.Hash(
			"x",0.00001f
			,"y",0.00001f
			,"time",0.4f
			,"EaseType","easeInOutExpo"));
		// On non-pad screens the camera zooms to size 0.93 and the panel moves to y 9.
		if(!Global.isPad){
			uca.orthographicSize=0.93f;
			pn.gameObject.transform.localPosition=new Vector3(pn.gameObject.transform.localPosition.x,9f,pn.gameObject.transform.localPosition.z);
		}

	}
	/// <summary>
	/// Shrinks the panel over 0.2 seconds, and Behitdone runs when that finishes.
	/// </summary>
	void closeTit(){
		iTween.ScaleTo(pn.gameObject,iTween.Hash(
			"x",0.00001f
			,"y",0.00001f
			,"time",0.2
			,"EaseType","easeInOutExpo"
			,"onComplete","Behitdone",
			"onCompleteTarget",gameObject));
		AdMobUnityPlugin.ShowAds();
	}
	private void Behitdone(){
		uic.camera.depth=-1;
		float max = float.NegativeInfinity;
		UICamera Value=null;
		foreach(UICamera cma in Array){
			// Skips destroyed cameras, this object's camera and any camera whose parent is named
			// EquipmentAndShop; only cameras found in Start are considered.
			if(cma!=null&&cma.gameObject.GetInstanceID()!=this.gameObject.GetInstanceID()&&cma.transform.parent.gameObject.name!="EquipmentAndShop"){
				if(max<cma.camera.depth){
					max=cma.camera.depth;
					Value=cma;
				}
			}
		}
		if(Value!=null){
			Value.enabled=true;
		}
		// When ENEMYCamera exists, its UICamera is re-enabled and Global.cancaozuo stays false;
		// otherwise cancaozuo is restored to true.
		GameObject objectdev = GameObject.Find ("ENEMYCamera");
		if(objectdev!=null){
			UICamera uidv=objectdev.GetComponent<UICamera>();
			uidv.enabled=true;
			
		}else{
			Global.cancaozuo = true;
		}
		Destroy (gameObject,0.1f);
	}
}
