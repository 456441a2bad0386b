/*
 * Charges 100 coins and makes the store object run its getItems refresh, or shows the out-of-money
 * prompt when coins are short.
 */
using UnityEngine;

public class RefreashBtn : MonoBehaviour {
	public GameObject store;
	public AudioClip ok;
	public AudioClip err;
	// Use this for initialization
	void Start () {
		
	}
	void OnClick(){
		if(Global.Coins>=100){
			store.SendMessage("getItems");
			Global.COSTMONEY(100);
			NGUITools.PlaySound(ok);
		}else{
			Instantiate(Resources.Load("UI/TitNOmoney"));
			NGUITools.PlaySound(err);
		}
	}
}
