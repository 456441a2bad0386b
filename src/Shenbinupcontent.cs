/*
 * Shows one character's level and stats from Global.HeroInfo and enables its upgrade button only
 * when a linked hero's level is high enough. goUpgrade opens the upgrade dialog and hands it the
 * character and this component.
 */
using UnityEngine;


public class ShenbinUpContent : MonoBehaviour {
	public CharecterEnum charcter;
	public UILabel lv;
	public UILabel ATK;
	public UILabel HP;
	public UILabel HPT;
	public UILabel unlockLv;
	public UILabel unlockcontent;
	public UIButton upBtn;
	public UILabel btnLabel;
	public GameObject locked;
	// Use this for initialization
	void Start () {
		refreash ();
	}
	void goUpgrade(){
		UpgradeShenBinTit shenbin=  ((GameObject)Instantiate(Resources.Load("UI/UpgradeShenBinTit"))).GetComponent<UpgradeShenBinTit>();
		shenbin.chacter=charcter;
		shenbin.shenbinup=this;
	}
	public void refreash(){
		int showLV = 0;
	// HeroInfo values are comma-separated, with the level as the first field.
	string[] str=Global.HeroInfo[charcter.ToString()].Split(new char[]{','});
	showLV=int.Parse(str[0]);
		PlayerInfo info = GetCharcterData.GetData (charcter, showLV);
		lv.text = showLV.ToString ();
		ATK.text = info.attackValueL+"-"+info.attackValueH;
		// The HP label shows the defense value, and HPT shows the base HP.
		HP.text = info.defenseValue.ToString();
		HPT.text = info.HPValueBase.ToString();
		// Swordsman is gated by Avery's level, Cavalry by Jessie's and HammerThrower by Aaron's;
		// any other character leaves this at 0 and stays locked.
		int mcountlv=0;
		if(charcter==CharecterEnum.Swordsman){
			string[] str2=Global.HeroInfo[CharecterEnum.Avery.ToString()].Split(new char[]{','});
			mcountlv=int.Parse(str2[0]);;
		}else if(charcter==CharecterEnum.Cavalry){
			string[] str2=Global.HeroInfo[CharecterEnum.Jessie.ToString()].Split(new char[]{','});
			mcountlv=int.Parse(str2[0]);;
		}else if(charcter==CharecterEnum.HammerThrower){
			string[] str2=Global.HeroInfo[CharecterEnum.Aaron.ToString()].Split(new char[]{','});
			mcountlv=int.Parse(str2[0]);;
		}
		// The linked hero must reach twice the next level, so a character at level 2 needs the
		// linked hero at level 6.
		if(mcountlv>=(showLV+1)*2){
			upBtn.isEnabled=true;
			upBtn.isenb=true;
			locked.SetActive(false);
			unlockcontent.gameObject.SetActive(false);
			unlockLv.gameObject.SetActive(false);
			btnLabel.gameObject.SetActive(true);
		}else{
			// Both isEnabled and isenb are turned off, so the button greys out and ShenBinUpBtn
			// plays only its error sound.
			upBtn.isEnabled=false;
			upBtn.isenb=false;
			btnLabel.gameObject.SetActive(false);
			locked.SetActive(true);
			unlockcontent.gameObject.SetActive(true);
			unlockLv.gameObject.SetActive(true);
			// Shows the linked hero level that is still needed.
			unlockLv.text=((showLV+1)*2).ToString();
		}
	}
}
