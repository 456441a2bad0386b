/*
 * Shows the player team's Global.Daomi count on maisuiLabel and animates each change. Start sets
 * both panels from the Global show flags and starts mto, which re-checks once a second; this
 * script sets the lantern panel only in Start.
 */
using UnityEngine;
using System.Collections;

public class CoinsUI : MonoBehaviour {

	public UILabel coinsLabel;
	public UILabel maisuiLabel;
	public Camera maincamera;
	public GameObject daomiContent;
	public GameObject LanternContent;

	int tepcoins;
	int tepmaisui;
	void Start () {
		tepcoins = Global.Coins;
		// Starting from 0 means the first poll counts the label up from 0 to the current value.
		tepmaisui = 0;
		if (Global.daomiIsShow)
		{
			daomiContent.SetActive(true);
		}
		else{
			daomiContent.SetActive(false);
		}
		if (Global.LanternIsShow)
		{
			LanternContent.SetActive(true);
		}
		else{
			LanternContent.SetActive(false);
		}
		StartCoroutine("mto");
	
	}

	IEnumerator mto()
	{
		while(true)
		{
			if (Global.daomiIsShow)
			{
				daomiContent.SetActive(true);
				if (tepmaisui != Global.Daomi[Global.Team])
				{
					iTween.ValueTo(gameObject, iTween.Hash("from", tepmaisui, "to", Global.Daomi[Global.Team],
															"time", .5f,
															"onUpdate", "HPBar1Tween"
															));
					// Stored as the target, not the shown value, so a change during a running
					// tween starts a new one from the old target.
					tepmaisui = Global.Daomi[Global.Team];
				}
			}
			else{
				daomiContent.SetActive(false);
			}
			yield return new WaitForSeconds(1);
		}
	}
	void HPBar1Tween(int val)
	{
		maisuiLabel.text = val.ToString();
	}
	IEnumerator cto()
	{
		if (tepcoins != Global.Coins)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", tepcoins, "to", Global.Coins,
													"time", 1f,
													"onUpdate", "HPBar0Tween"
													));
			tepcoins = Global.Coins;
		}
		yield return new WaitForSeconds (1);
		StartCoroutine ("cto");
	}
	void HPBar0Tween(int val)
	{
		coinsLabel.text = val.ToString();
	}
}
