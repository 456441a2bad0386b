/*
 * Animates a pointer while the equipment screen is open and waits until the slot's item number is
 * 2. It then opens a two-line dialog, sets the control's isjiaocheng flag and hides itself. The
 * pointer also hides as soon as the shop status leaves Equipment.
 */
using UnityEngine;
using System.Collections;

public class upshoushi2 : MonoBehaviour {
	Vector3 origin;
	public ItemSlot wps;

	GameObject dhk;
	public controlScript con;
	// Use this for initialization
	void Start () {
		dhk = (GameObject)Resources.Load ("UI/DHK");
		origin = new Vector3(73.48451f,-238.8248f,0.1455078f);
		transform.localPosition = origin;
		step1 ();
		StartCoroutine ("checkshoushi2");
	}
	void step1(){
		// Snapping back to origin before each tween, with step1 as its own completion callback,
		// makes the one-second move repeat from the same start.
		transform.localPosition=origin;
		iTween.MoveTo(gameObject,iTween.Hash("x",-31.9213f,"y",-150.1546f,
		                                     "time",1f,"EaseType","easeInOutQuad","onComplete","step1","islocal",true));
	}
	void step2(){
		iTween.MoveTo(gameObject,iTween.Hash("x",origin.x,"y",origin.y,
		                                   "time",1f,"EaseType","easeInOutQuad","onComplete","step1","islocal",true));
	}
	/// <summary>
	/// Checks once a second. Restarting itself by name keeps polling until one of the hiding
	/// branches runs.
	/// </summary>
	IEnumerator checkshoushi2(){
		yield return new WaitForSeconds (1f);
		if(Global.EquipmentShopStatus!=EquipmentAndShopStaus.Equipment){
			gameObject.SetActive(false);
		}
		else if(wps.TItem.INo==2){
			duihuakuang d = ((GameObject)Instantiate(dhk)).GetComponent<duihuakuang>();
			ArrayList com = new ArrayList();
			com.Add("level0_0_2");
			com.Add("level0_0_3");
			d.init(CharecterEnum.Jessie,com,string.Empty,gameObject,"step3",1);
			con.isjiaocheng=true;
			gameObject.SetActive(false);
		}
		else{
			StartCoroutine ("checkshoushi2");
		}

	}
	void step3(){
		con.isjiaocheng = true;
	}
}
