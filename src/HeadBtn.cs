/*
 * A hero portrait button: show and close toggle its border, animation and eye object, and a click
 * selects hero flag and switches to the equipment view.
 */
using UnityEngine;

public class HeadBtn : MonoBehaviour {
	public int					flag;
	public	Head 				_head;
	public  UnityEngine.Animation 		A;
	public  GameObject			eye;
	public  HeroSetBorder		HeroBorder;


	// Use this for initialization
	void Start () {
	
	}
	
	public void show(){
		HeroBorder.show(gameObject);
		A.Play();
		eye.SetActive(true);
	}
	
	public void close(){
		HeroBorder.Close();
		A.Stop();
		eye.SetActive(false);
	}
	
	void OnClick () {
		_head.showHero(flag);
		Global.EquipmentShopStatus=EquipmentAndShopStaus.Equipment;
		_head._main.goNowStatus();
	}
}
