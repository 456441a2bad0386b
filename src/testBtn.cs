/*
 * Grows the orthographic sizes of camtop, camfoot and chcter at start. On click, it shrinks them
 * again, pans maincam, fades in guize and loads Senses.upgrade through loading. HPBar0Tween and
 * HPBar1Tween apply the tweened values, and the completion handlers destroy the camera parents.
 */
using UnityEngine;

public class testBtn : MonoBehaviour {
	public Loading loading;
	public Camera camtop;
	public Camera camfoot;
	public Camera chcter;
    public UISprite charcter;
	public Camera maincam;
	public GUITexture guize;
    public GameObject xumu;
    private float guodutime = 3;


	// Use this for initialization
	void Start () {
        //给相关摄像机之形渐变加动态
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.1, "to", 1, "time", 3f, "onUpdate", "HPBar0Tween","EaseType","easeInOutQuad"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.5, "to", 1, "time", 4f, "onUpdate", "HPBar1Tween","EaseType","easeInOutQuad"));
	}
	
	void OnClick(){
	
        // Removing the iTween components cancels the start tweens, so they cannot keep writing
        // sizes alongside the new ones.
        iTween[] tweens = gameObject.GetComponents<iTween>();
        if(tweens.Length>0)
        {
            for (int i = 0; i < tweens.Length; i++) {  
                 Destroy(tweens[i]);    
            }  
        } 
		
        // With Global.LevelUnlock at 0, the shrink lasts 10 seconds instead of 3 and xumu is
        // shown. guize then fades over guodutime + 3 seconds, which is 13 instead of 6.
        if (Global.LevelUnlock == 0)
        {
            guodutime = 10;
            xumu.SetActive(true);
        }

		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0.1, "time", guodutime, "onUpdate", "HPBar0Tween","EaseType","easeInOutQuad","onComplete","cardesc1"));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0.1, "time", 0.3f, "onUpdate", "HPBar1Tween", "EaseType", "easeInOutQuad", "onComplete", "cardesc"));
        iTween.MoveTo(maincam.gameObject, new Vector3(-8.223009f, -0.4629912f, 8.39901f), 18);
		guize.gameObject.SetActive(true);
		iTween.FadeTo(guize.gameObject,iTween.Hash("alpha",1f,"time",guodutime+3,"onComplete","vdoneo","onCompleteTarget",this.gameObject));
        
	}

	
	void HPBar0Tween(float val){
		camtop.orthographicSize = val;
		camfoot.orthographicSize = val;
	}
	
	void HPBar1Tween(float val){
		chcter.orthographicSize = val;
	}

	/// <summary>
	/// Runs once camtop and camfoot finish their guodutime-long shrink to 0.1.
	/// </summary>
	void cardesc1(){
        Global.TurnSense = Senses.upgrade;
        loading.loadSense(Global.TurnSense);
        Destroy(camtop.transform.parent.gameObject);
	}
    void cardesc(){
        Destroy(chcter.transform.parent.gameObject);
    }
}
