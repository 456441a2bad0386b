/*
 * A side button that hides ads and passes its flag to RightButtnScript.doShow; the flag 5 button
 * hides itself unless Global.isShowOffer is set.
 */
using UnityEngine;

public class RightBtns : MonoBehaviour {
	public int flag;
	public RightButtnScript rtb;
	// Use this for initialization
	void Start () {
		if(flag==5){
			if(Global.isShowOffer){
				
			}else{
				gameObject.SetActive(false);
			}
		}else if(flag==6){
		}
	}
	void OnClick(){
		AdMobUnityPlugin.HideAds();
		rtb.doShow(flag);
		
	}
}
