/*
 * Shows an encounter popup with two level numbers and a boss or monster heading, and then either
 * starts the fight or closes. Start plays a sound, scales the panel in and clears
 * Global.cancaozuo, which Closedone sets back to true before it destroys the popup.
 */
using UnityEngine;

public class ENEMIESENCOUNTEREDScript : MonoBehaviour {
	public	BlurEffect 		bf;
	public	GameObject 		pn;
	private Camera			uca;
	public	UICamera 		uic;
	public	UILabel			mlv;
	public	UILabel			glv;
	public UILocalize 		bossormonster;
	public AudioClip        cons;
	private Loading         loading;
	// Use this for initialization
	void Awake () {
		bf=GameObject.Find("Camera1").GetComponent<BlurEffect>();
	}
	
	void Start () {
		NGUITools.PlaySound(cons,0.8f,0.8f);
		iTween.ScaleFrom(pn.gameObject,iTween.Hash("x",0.00001,"y",0.00001,"time",0.4f,"EaseType","easeInOutExpo"));	
		Global.cancaozuo=false;
		
		uca=uic.camera;
		if (!Global.isPad) {
			uca.orthographicSize = 0.7f;
		}

		loading = GameObject.Find("Loading").GetComponent<Loading>();
	}
	
	/// <summary>
	/// m and g fill the two level labels; isboss picks the localization key for the heading.
	/// </summary>
	public void init(int m,int g,bool isboss=false){
		
		mlv.text=m.ToString();
		glv.text=g.ToString();		
		if(isboss){
			bossormonster.key="BossEncountered";
		}else{
			bossormonster.key="EnemuesEncountered";
		}
		bossormonster.Localize();
	}
	
	public void fight(){
		// Level 3-8 with LevelUnlock at 5 loads the continu scene instead of battle.
		if (Global.NowLevel == "3-8" && Global.LevelUnlock == 5 ) {
				loading.loadSense(Senses.continu);
		} else {
			loading.loadSense (Senses.battle);
		}
		
		
		iTween.ScaleTo(pn.gameObject,iTween.Hash("x",0.001,"y",0.001,"time",0.3,"EaseType","easeInOutExpo"));
		
	}


    void HPBarbTween(float val)
    {
    }

    void HPBarmoneyTween(int val)
    {
    }

	public void close(){
		
		iTween.ScaleTo(pn.gameObject,iTween.Hash("x",0.001,"y",0.001,"time",0.3,"EaseType","easeInOutExpo","onComplete","Closedone","onCompleteTarget",gameObject));
	}
	
	/// <summary>
	/// Runs from the onComplete of the close tween.
	/// </summary>
	private void Closedone(){
		Global.cancaozuo=true;
		Destroy(gameObject);
	}
}
