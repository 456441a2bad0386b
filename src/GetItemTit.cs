/*
 * Shows an item-received popup that takes over input like a modal. Start disables every UICamera,
 * stores them and raises its own camera above the deepest one. init sets the icon and a localized
 * name tinted by color. close shrinks the panel, and its callback Behitdone re-enables the deepest
 * other camera, restores Global.cancaozuo and destroys the popup.
 */
using UnityEngine;

public class GetItemTit : MonoBehaviour {
	
	public  GameObject 			pn;
	public  UICamera 			uic;
	private UICamera[]			Array;
	private Camera				uca;
	private float 				max;
	public  string 				icourl;
	public	UILocalize 			itemName;
	public	UISprite 			ICO;
	public	UILabel 			money;
	
	private Color32				orange;
	private Color32				iname;
	
	private BetterList<string> spritNames = new BetterList<string>();
	private UIAtlas            alts;
	
	void Start () {
		// Cleared while the popup is open; Behitdone sets it back to true.
		Global.cancaozuo=false;
		
		orange = new Color32(219, 67, 00, 255);

		Array = (UICamera[]) FindObjectsOfType(typeof(UICamera));
		foreach(UICamera g in Array){
			if(g.camera.depth > max)max = g.camera.depth;	
			g.enabled=false;
		}

		uic.enabled=true;
		uca=uic.camera;
		uca.depth=max+1;

		if(!Global.isPad){

			uca.orthographicSize=0.7f;
		}

		iTween.ScaleFrom(pn.gameObject,iTween.Hash("x",0.00001,"y",0.00001,"time",0.4f,"EaseType","easeInOutExpo"));	
		alts = ICO.atlas;
		spritNames=alts.GetListOfSprites();
	}
	public void init(string  thisitem,string itemcolor){
		// Uses the color-specific sprite name directly, with no check against the atlas sprite
		// list.
		ICO.spriteName = thisitem+itemcolor;
		if(itemcolor == "White"){
			iname=Color.white;
		}else if(itemcolor == "Gray"){
			iname=Color.gray;
		}else if(itemcolor == "Green"){
			iname=Color.green;
		}else if(itemcolor == "Blue"){
			iname=Color.blue;
		}else if(itemcolor == "magenta"){
			iname=Color.magenta;
		}else if(itemcolor == "orange"){
			iname=orange;
		}
		itemName.key=thisitem;
		itemName.GetComponent<UILabel>().color=iname;
		itemName.Localize();

	}
	
	private void close(){
		iTween.ScaleTo(pn.gameObject,iTween.Hash("x",0.00001,"y",0.00001,"time",0.2,"EaseType","easeInOutExpo","onComplete","Behitdone","onCompleteTarget",gameObject));
	}
	
	private void Behitdone(){
		uic.camera.depth=-1;
		// Because the search starts from negative infinity and skips uic, the deepest remaining
		// camera wins, even one at a negative depth.
		float 	depth=float.NegativeInfinity;
		UICamera camera=null;
		foreach(UICamera g in Array){
			if(g!=null && g!=uic && g.gameObject.GetInstanceID() != gameObject.GetInstanceID() && depth<g.camera.depth){
				
				depth=g.camera.depth;
				camera=g;
			}				
		}
		if(camera!=null){
			camera.enabled=true;
		}		
		Global.cancaozuo=true;
		Destroy(gameObject,0.1f);	
	}
}
