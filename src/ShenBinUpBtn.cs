/*
 * Sends goUpgrade to the main object with the ok sound when its UIButton is enabled, and only
 * plays the error sound otherwise.
 */
using UnityEngine;

public class ShenBinUpBtn : MonoBehaviour {
	public GameObject main;
	private UIButton btn;
	public AudioClip ok;
	public AudioClip err;
	// Use this for initialization
	void Start () {
		btn=GetComponent<UIButton>();
	}
	void OnClick () {
		if(btn.isEnabled){
			main.SendMessage("goUpgrade");
			NGUITools.PlaySound(ok);
		}else{
			NGUITools.PlaySound(err);
		}
		
	}
}
