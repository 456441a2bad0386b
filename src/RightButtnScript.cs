/*
 * Places the right-hand menu and the home panel against screen corners when the scene starts and
 * slides the menu in. It then opens whichever screen a side button's flag number selects.
 */
using UnityEngine;

public class RightButtnScript : MonoBehaviour {
	public GameObject MainContent;
	public GameObject homeContent;
	
	public Camera maincamera;
	public main equeandshop;
	public ShenBinUpgrade shenbin;
	public controlScript cons;
	void Awake () {
	}

	void Start () {
		Vector3 rightplace;
		if (Global.isPad) {
			rightplace=maincamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		}else{
			rightplace=maincamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		}
		Vector3 leftplace=maincamera.ScreenToWorldPoint(new Vector3(10,Screen.height-26,0));
		
		// MainContent goes to the right screen edge at y 0, and homeContent goes 10 pixels in and
		// 26 pixels down from the top-left corner.
		MainContent.transform.position=new Vector3(rightplace.x,0,MainContent.transform.position.z);
		homeContent.transform.position=new Vector3(leftplace.x,leftplace.y,homeContent.transform.position.z);
		
		// Slides the menu in from one world unit further right over 1.5 seconds.
		iTween.MoveFrom(MainContent.gameObject,iTween.Hash(
			"x",rightplace.x+1,
			"time",1.5f,
			"EaseType","easeInOutExpo",
			"onComplete","Behitdone",
			"onCompleteTarget",gameObject));
		Global.cancaozuo=true;

	}
	public void doShow(int flag){
		// Halts Avery's navigation and sets the hero idle before any screen opens.
		cons.Avery.NavAge.Stop();
		cons.Avery.runDone();
		cons.Avery.isrun=false;
		cons.Avery.currentStatus=CharecterStatusEnum.Idle;
		if(flag==1){
			Global.EquipmentShopStatus=EquipmentAndShopStaus.Equipment;
			equeandshop.show();
			
		}
		if(flag==2){
			Global.EquipmentShopStatus=EquipmentAndShopStaus.Shop;
			equeandshop.show();
		}
		// Flags 1 and 2 open the same equipment-and-shop view in different modes, flag 3 spawns a
		// copy of the upgrade panel, and flag 4 loads the shop prefab.
		if(flag==3){
			Instantiate(shenbin.gameObject);
		}else if(flag==4){
			Instantiate(Resources.Load("UI/Shop"));
		}else if(flag==5){
			
		}else if(flag==6){
		}
	}
}
