/*
 * Runs a modal popup that buys or sells the item in Global.ItemSelectedBg.slot, chosen by isbuy.
 * Start takes over input by disabling every UICamera and raising its own camera above them, then
 * fills the icon, the tinted name and the price. doBuy, guarded by isclicked, either moves the
 * item into a free package slot and charges costMoney, or empties the item's package slot and
 * passes a negative tenth of costMoney. Both paths end in closeTit, whose shrink tween calls
 * Behitdone to re-enable one earlier camera and destroy the popup.
 */
using UnityEngine;

public class BuyItemTit : MonoBehaviour {
	
	public GameObject 		pn;
	public UICamera 		uic;
	/// <summary>
	/// Every UICamera found in Start, kept so that Behitdone can re-enable one when the popup
	/// closes.
	/// </summary>
	private UICamera[]		Array;
	private Camera			uca;
	public bool 			isbuy=true; 
	/// <summary>
	/// The highest camera depth seen in Start. It starts at 0, so if every depth is negative the
	/// popup camera still ends at depth 1.
	/// </summary>
	private float 			max;
	public	UILocalize 		itemName;
	public	UISprite 		ICO;
	public	UILabel 		money;
	public	PackageContent	_PackageContent;
	public	UILocalize		buythis;
	public	UILocalize		cost;
    public  int             costMoney;
	/// <summary>
	/// Set by the first doBuy and never cleared, so more clicks during the close tween do nothing.
	/// </summary>
	private bool 			isclicked;
	
	private UIButton 		btntep;
	public	AudioClip  		ok;
	public	AudioClip  		err;
	
	private BetterList<string> spritNames = new BetterList<string>();
	private UIAtlas            alts;
	
	private Color32			orange;
	private Color32			iname;
	
	void Start () {
		orange = new Color32(219, 67, 00, 255);
		
		isclicked = false;
		Array = (UICamera[]) FindObjectsOfType(typeof(UICamera));
		_PackageContent=(PackageContent)FindObjectOfType(typeof(PackageContent));
		
		foreach(UICamera g in Array){
			if(g.camera.depth > max)max = g.camera.depth;	
			g.enabled=false;
		}

		uic.enabled=true;
		uca=uic.camera;
		// Putting the popup camera one above the deepest camera (max 3 gives 4) makes it draw over
		// the rest while it is the only enabled UICamera.
		uca.depth=max+1;

		if (!Global.isPad) {
			uca.orthographicSize = 0.7f;
		}		
		
		iTween.ScaleFrom(pn.gameObject,iTween.Hash("x",0.00001,"y",0.00001,"time",0.4f,"EaseType","easeInOutExpo"));	

		alts = ICO.atlas;
		spritNames=alts.GetListOfSprites();

		// Uses the color-specific sprite, item name plus color, when the atlas has it; otherwise
		// the plain item sprite is used.
		if(!spritNames.Contains(Global.ItemSelectedBg.slot.TItem.thisitem+Global.ItemSelectedBg.slot.TItem.itemColor)){
			ICO.spriteName = Global.ItemSelectedBg.slot.TItem.thisitem;
		}else{
			ICO.spriteName = Global.ItemSelectedBg.slot.TItem.thisitem+Global.ItemSelectedBg.slot.TItem.itemColor;
		}



		// Maps the item color to the tint of the name label; any other color string leaves iname
		// as it was.
		if(Global.ItemSelectedBg.slot.TItem.itemColor == "White"){
			iname=Color.white;
		}else if(Global.ItemSelectedBg.slot.TItem.itemColor == "Gray"){
			iname=Color.gray;
		}else if(Global.ItemSelectedBg.slot.TItem.itemColor == "Green"){
			iname=Color.green;
		}else if(Global.ItemSelectedBg.slot.TItem.itemColor == "Blue"){
			iname=Color.blue;
		}else if(Global.ItemSelectedBg.slot.TItem.itemColor == "magenta"){
			iname=Color.magenta;
		}else if(Global.ItemSelectedBg.slot.TItem.itemColor == "orange"){
			iname=orange;
		}
		if(isbuy){
			itemName.key=Global.ItemSelectedBg.slot.TItem.thisitem.ToString();

            money.text = costMoney.ToString ();
			buythis.key="buynow";
			cost.key="Cost";
		}else{
			itemName.key =Global.ItemSelectedBg.slot.TItem.thisitem.ToString();
            // A sale shows a tenth of costMoney using integer division, so 95 shows 9.
            money.text = (costMoney/ 10).ToString();
		
			buythis.key="sellnow";
			cost.key="price";
		}
		itemName.GetComponent<UILabel>().color=iname;
		itemName.Localize();
	}
	
	void doBuy(){
		 
		if(!isclicked){
			isclicked=true;
			if(isbuy){
			    int flag=-1;
			    int from=0;
			    int to=0;
			

			    // The number of unlocked packages sets where the search ends, in steps of 15
			    // slots: 1, 2 and 3 give 15, 30 and 45.
			    if(Global.ItemsUnLock==1){
				   to=15;
			    }else if(Global.ItemsUnLock==2){
				   to=30;
			    }else if(Global.ItemsUnLock==3){
				   to=45;
			    }
			    // The search starts at the first slot of the package page now open, so a free slot
			    // on the visible page is preferred.
			    if(_PackageContent.NowPackage==1){
				    from=0;
			    }else if(_PackageContent.NowPackage==2){
				    from=15;
			    }else if(_PackageContent.NowPackage==3){
				    from=30;
			    }

			    // A slot whose button has isenb false counts as free; selling marks a slot free
			    // the same way.
			    for(int i=from;i<to;i++){
				    btntep=PackageStorage.mItems[i].GetComponent<UIButton>();
				    if(!btntep.isenb){
					    flag=i;
					    break;
				    }
			    
			    }
				// With no free slot from the open page onward, the search restarts at slot 0 and
				// runs to the same end. With two packages unlocked and page 2 open, it scans 15 to
				// 29, then 0 to 29.
				if(flag==-1){
					for(int i=0;i<to;i++){
						btntep=PackageStorage.mItems[i].GetComponent<UIButton>();
						if(!btntep.isenb){
							flag=i;
							break;
						}
						
					}
				}

			    if(flag!=-1){
				    if(flag<Global.ItemsUnLock*15){
                        PackageStorage.buyTiems(flag,Global.ItemSelectedBg.slot);
                       
					    Global.COSTMONEY(costMoney);
					    // The shop slot is emptied with the same blank sprite and disabled button
					    // used for an empty package slot.
					    Global.ItemSelectedBg.slot.icon.spriteName="blackBg";
					    Global.ItemSelectedBg.slot.icon.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
					    UIButton uibtn=Global.ItemSelectedBg.slot.GetComponent<UIButton>();
					    uibtn.isenb=false; 
					    Global.ItemSelectedBg.show(Global.ItemSelectedBg.slot);
					    // Moves the selection highlight onto the package slot that now holds the
					    // item.
					    Global.ItemSelectedBg.transform.parent = PackageStorage.mItems[flag].transform;
					    Global.ItemSelectedBg.transform.localPosition = new Vector3(0,0,0);
					    Global.ItemSelectedBg.transform.localScale = new Vector3(76f,70,1);
					    // Turns to the page that holds the new item: slot 17 gives 17/15+1 = page
					    // 2.
					    _PackageContent.gotoPackage(flag/15+1);  
						NGUITools.PlaySound(ok);
					    closeTit();

				    }else{
					    GameObject gz=(GameObject)Instantiate (Resources.Load("UI/TitUnlockPackage"));
					    NGUITools.PlaySound(err);
					    closeTit();
				    }
			    }else{
					// Every free slot is taken. With fewer than three packages unlocked the unlock
					// prompt appears; otherwise an alert keyed NomorePackage does.
					if(Global.ItemsUnLock<3){
						GameObject gz=(GameObject)Instantiate (Resources.Load("UI/TitUnlockPackage"));
						NGUITools.PlaySound(err);
						closeTit();
					}else{
						GameObject gz=(GameObject)Instantiate (Resources.Load("UI/TitAlert"));
						gz.SendMessage("show","NomorePackage");
						NGUITools.PlaySound(err);
						closeTit();
					}
			    }

			}else{
				// A sale clears the stored item string at the selected slot index and saves
				// Global.Items through ES2 before the UI is updated.
				Global.Items[Global.ItemSelectedBg.slot.slot]=string.Empty;
                ES2.Save<int,string>(Global.Items,"Global.Items",Global.JiaMisettings); 
				
				
				PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].icon.spriteName="blackBg";
				PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].icon.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
				UIButton uibtn=PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].GetComponent<UIButton>();
				uibtn.isenb=false; 
                // The amount is the negative of the tenth shown as the price in Start.
                Global.COSTMONEY(costMoney/ 10 * -1);
				Global.ItemSelectedBg.show(Global.ItemSelectedBg.slot);
				Global.TextContent.show(false);
				
				// Turning the slot object off and on fires its OnDisable and OnEnable handlers
				// again.
				PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].gameObject.SetActive(false);
				PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].gameObject.SetActive(true);				
				NGUITools.PlaySound(ok);
				closeTit();
			}
		}
		
	}
	
	private void closeTit(){
		// Behitdone runs on this object once the 0.2 second shrink ends.
		iTween.ScaleTo(pn.gameObject,iTween.Hash("x",0.00001,"y",0.00001,"time",0.2,"EaseType","easeInOutExpo","onComplete","Behitdone","onCompleteTarget",gameObject));
	}
	
	/// <summary>
	/// Gives input back. The popup camera drops to depth -1, then the first non-null camera not on
	/// this object is taken and replaced by any deeper one, and that camera is enabled. Destroy
	/// waits 0.1 s.
	/// </summary>
	private void Behitdone(){
		uic.camera.depth=-1;
		float 	depth=0f;
		UICamera camera=null;
		foreach(UICamera g in Array){
			if(g!=null && g.gameObject.GetInstanceID() != gameObject.GetInstanceID() && (camera==null || depth<g.camera.depth)){
				
				depth=g.camera.depth;
				camera=g;
			}				
		}
		if(camera!=null){
			camera.enabled=true;
		}	
		Destroy(gameObject,0.1f);	
	}
	
}
