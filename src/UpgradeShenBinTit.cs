/*
 * A popup that shows a hero's current and next-level stats and sells the upgrade. Start disables
 * every UICamera and lifts this popup's camera one above the highest depth. It then reads the
 * level from Global.HeroInfo and fills the labels from GetCharcterData, with the current level's
 * ExpBase as the price. doBuy charges coins, writes the new level back, saves and refreshes.
 * closeTit shrinks the panel, after which Behitdone hands control back to the deepest other
 * UICamera and destroys the popup.
 */
using UnityEngine;

public class UpgradeShenBinTit : MonoBehaviour {
	public GameObject pn;
	public UICamera uic;
	UICamera[] Array;
	Camera uca;
	/// <summary>
	/// Starts at 0 and is only raised, so the popup camera's depth is at least 1 even if every
	/// camera sits below 0.
	/// </summary>
	float max;
	bool isclicked;
	public UILocalize itemName;
	public UISprite ICO;
	public CharecterEnum chacter;
	public UILabel originLv;
	public UILabel upgradedLv;
	public UILabel originATK;
	public UILabel upgradedATK;
	public UILabel originDEF;
	public UILabel upgradedDEF;
	public UILabel originD;
	public UILabel upgradedD;
	public UILabel costLabel;
	public int cost;
	public ShenbinUpContent shenbinup;
	int Lv;
	public AudioClip ok;
	public AudioClip err;

	void Start () {
		this.isclicked = false;
		Array = FindObjectsOfType(typeof(UICamera)) as UICamera[];
		foreach(UICamera i in this.Array){
			if(i.camera.depth > this.max)
				this.max = i.camera.depth;	
			i.enabled = false;
		}
		this.uic.enabled = true;
		this.uca = uic.camera;
		this.uca.depth = this.max+1;
		
		iTween.ScaleFrom(this.pn.gameObject, iTween.Hash("x", .00001, "y",.00001, "time",.4f,"EaseType","easeInOutExpo"));
		string[] charInfo;
		
		// HeroInfo values are comma-separated with the level first; for example "3,100,0" yields
		// Lv 3.
		charInfo=Global.HeroInfo[chacter.ToString()].Split(new char[]{','});
		
		
		this.Lv = int.Parse(charInfo[0]);

		PlayerInfo p= GetCharcterData.GetData(chacter,Lv);
		originLv.text = Lv.ToString();
		originATK.text = p.attackValueL + "-" + p.attackValueH;
		originDEF.text = p.HPValueBase.ToString();
		originD.text =  p.defenseValue.ToString();
		// The price is the ExpBase of the current level, not of the next one.
		cost = p.ExpBase;
		costLabel.text=cost.ToString();
		// At or above ShenBinMaxLevel no next-level stats are filled and the popup closes at once.
		if(Lv< Global.ShenBinMaxLevel){
			PlayerInfo pp = GetCharcterData.GetData(chacter,Lv+1);
			upgradedATK.text = pp.attackValueL + "-" + pp.attackValueH;
			upgradedDEF.text =  pp.HPValueBase.ToString();
			upgradedLv.text = (Lv+1).ToString();
			upgradedD.text =pp.defenseValue.ToString();
		}else{
			this.closeTit();
		}
		if(chacter == CharecterEnum.Swordsman){
			this.ICO.spriteName = "SWico";
		}else if(chacter== CharecterEnum.Cavalry){
			this.ICO.spriteName = "CaIco";
		}else if(chacter== CharecterEnum.HammerThrower){
			this.ICO.spriteName = "HaIco";
		}
		if(!Global.isPad){
			this.uca.orthographicSize = 0.68f;	
		}
	}
	void doBuy(){
		
		if(Global.Coins >= cost){
			// isclicked blocks a second charge while the close animation is still running.
			if(this.isclicked == false){
				isclicked = true;
				
				
				Global.COSTMONEY(cost);
				
				// Replaces the whole entry, resetting the other two fields; level 3 becomes
				// "4,100,0".
				Global.HeroInfo[chacter.ToString()] = (Lv+1).ToString()+",100,0";
				ES2.Save<string,string>(Global.HeroInfo,"Global.HeroInfo",Global.JiaMisettings);
				
				this.shenbinup.refreash();
				
				NGUITools.PlaySound(ok);
				
				closeTit();
			}
		}else{
			//弹出金币不足提示
			Object hhh = Resources.Load("UI/TitNOmoney");
			Instantiate(hhh);
			NGUITools.PlaySound(err);
		}
	}
	void closeTit(){
		// After the 0.2 second shrink, iTween calls Behitdone on this object.
		iTween.ScaleTo(this.pn.gameObject, iTween.Hash("x", 1.0e-05, "y", 1.0e-05, "time",.2,"EaseType","easeInOutExpo","onComplete","Behitdone","onCompleteTarget",gameObject));
	}
	void Behitdone(){
		// This popup's camera drops to -1, and the highest other UICamera, whatever its depth, is
		// re-enabled below.
		this.uic.camera.depth = -1;
		float depth = float.NegativeInfinity;
		UICamera temp = null;
		foreach(UICamera item in Array){
			if(item != null && item.gameObject.GetInstanceID() != gameObject.GetInstanceID()&&depth < item.camera.depth){
				depth = item.camera.depth ;
				temp = item;
			}
		}
		if(temp!= null){
			temp.enabled = true;
		}
		// The 0.1 second delay lets Behitdone finish before the popup is removed.
		Destroy(this.gameObject,.1f);
	}
}
