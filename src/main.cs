/*
 * Drives the package panel. Start parks it far off screen and caches the map's Avery. show brings
 * it back, disables every UICamera and raises its own above the highest. It also sets
 * Global.cancaozuo to false, publishes its selection, text and border objects to Global, and sets
 * scroll and hero view through goNowStatus. closeTit resets the shop status, rebuilds Avery's
 * items from Global.Items_Avery, shows ads and shrinks the panel. Behitdone then restores the
 * other cameras, hides the heroes and parks the panel again.
 */
using System;
using UnityEngine;

public class main : MonoBehaviour {
		public GameObject pn;
		public UICamera uic;
		UICamera[] Array;
		Camera uca;
		float max;
		bool isclicked;
		public ItemSelectedBg itbg;
	    public TextContent _TextContent;
	    public GameObject ItemBorderBG;
	
		public GameObject Scrollcontent;
	
		public PackageButton rBtn;
		public Head _head;
	
		public PackageContent packContent;
		public CharecterBaseScript mapAvery;
		public controlScript con;
		public UIPanel uipan;
	public bool isdone;
	
		void Awake () {
		}
		void Start () {
		
		// Parking at 7000 on each axis keeps the panel out of view without deactivating it; show
		// moves it back.
		this.pn.gameObject.transform.localPosition = new Vector3(7000,7000,7000);
		this.mapAvery = FindObjectOfType<controlScript>().Avery;
		}
	public void show(){
		// Becomes true only in done, after the 0.25 second opening tween ends.
		this.isdone = false;
		this.pn.gameObject.transform.localPosition = new Vector3(-70,0,77.25f);
		this.isclicked = false;
		Array = FindObjectsOfType(typeof(UICamera)) as UICamera[];
		foreach(UICamera i in this.Array){
			// max is not reset between calls, so the panel's depth never falls below one set on an
			// earlier show.
			if(i.camera.depth > this.max)
				this.max = i.camera.depth;	
			i.enabled = false;
		}
		this.uic.enabled = true;
		this.uca = uic.camera;
		this.uca.depth = this.max+1;
		iTween.ScaleFrom(this.pn.gameObject, iTween.Hash("x", .000001, "y",.000001, "time",.25f,"EaseType","easeInOutExpo","onComplete","done","onCompleteTarget",gameObject));
		Global.cancaozuo = false;
		
		Global.ItemSelectedBg = this.itbg;
		Global.TextContent = this._TextContent;
		Global.ItemBorderBG = ItemBorderBG;
		
		if(!Global.isPad){
			this.uca.orthographicSize = 0.86f;	
			// On non-pad screens the panel is also moved to y 9 along with the smaller
			// orthographic size.
			this.pn.gameObject.transform.localPosition = new Vector3(this.pn.gameObject.transform.localPosition.x,9f,this.pn.gameObject.transform.localPosition.z);
		}
		goNowStatus();
		packContent.gotoPackage(1);
		
		uipan.Refresh();
	}
	void done(){
		this.isdone = true;
	}
	public void goNowStatus(){
		
		// With no shop status it scrolls to one position, shows hero 0 and clears the red mark on
		// every occupied slot; otherwise it scrolls to the other position and swaps hero 0 for
		// hero 1.
		if(Global.EquipmentShopStatus == EquipmentAndShopStaus.None ){
			TweenPosition.Begin(Scrollcontent,0.4f,new Vector3(3.034477f,0f,-0.0625f));
			this._head.showHero(0);
			
			foreach(ItemSlot i in PackageStorage.mItems){
				if(i.uibtn.isenb){
					i.isred = false;
					i.turenColor();
				}
			}
		}else{
			TweenPosition.Begin(Scrollcontent,0.4f,new Vector3(444.0695f,0f,-0.0625f));
			if(this._head.NowHero==0){
				this._head.showHero(1);
			}
		}
		rBtn.rereash();
	}
	
		void closeTit(){
		this.con.isjiaocheng = false;
		Global.EquipmentShopStatus = EquipmentAndShopStaus.None;
			iTween.ScaleTo(this.pn.gameObject, iTween.Hash("x", 1.0e-05, "y", 1.0e-05, "time",.2,"EaseType","easeInOutExpo","onComplete","Behitdone","onCompleteTarget",gameObject));
		// Rebuilding from Global.Items_Avery makes the map hero's values reflect any equipment
		// changes made in the panel.
		mapAvery._PlayerItem = new PlayerItem( Global.Items_Avery);
		mapAvery.getItemValue();
		AdMobUnityPlugin.ShowAds();
		}
		void Behitdone(){
			this.uic.camera.depth = -1;
			float depth = float.MinValue;
			UICamera temp = null;
			foreach(UICamera item in Array){
				if(item != null && item.gameObject.GetInstanceID() != this.gameObject.GetInstanceID()&&depth < item.camera.depth){
					depth = item.camera.depth ;
					temp = item;
				}
			}
			if(temp!= null){
				temp.enabled = true;
			}
		GameObject enemyCame = GameObject.Find("ENEMYCamera");
		// If an ENEMYCamera exists its UICamera is re-enabled; otherwise Global.cancaozuo goes
		// back to true, undoing show.
		if(enemyCame !=null){
			UICamera enemyUic = enemyCame.GetComponent<UICamera>();
			enemyUic.enabled = true;
		}else{
			Global.cancaozuo = true;
		}
			_head.Aaron.SetActive(false);
			_head.Avery.SetActive(false);
			_head.Jessie.SetActive(false);
		this.pn.gameObject.transform.localPosition = new Vector3(7000,7000,7000);
		// Resets the scale left tiny by ScaleTo, so the next ScaleFrom grows the panel back to
		// full size.
		this.pn.gameObject.transform.localScale = new Vector3 (1,1,1);
		}
}
