/*
 * Confirms buying one more package unlock slot. Start takes over input from every other UICamera
 * and needs an object named PackageContent. A callback with flag 1 spends coins or opens the
 * no-money prompt; any other flag closes the dialog.
 */
using UnityEngine;

public class TitUnlockPackage : MonoBehaviour {
    //**4.5需求：
    //快读背包解锁
	public GameObject pn;
	public UICamera uic;
	
	UICamera[] Array;
	GameObject pack;
	private Camera uca;

	
	public AudioClip ok;
	public AudioClip err;
	
	void Start () {
        
		pack = GameObject.Find("PackageContent");
		
		Array = (UICamera[])GameObject.FindObjectsOfType(typeof(UICamera)); 
		
		
		foreach(UICamera c in Array)
		{
			if(c.camera.depth > max)
			{
				max = c.camera.depth;
				
			}
			c.enabled = false;
		}
		
		uic.enabled = true;
		uca = uic.camera;
		uca.depth = max+1;
		if(!Global.isPad)
		uca.orthographicSize = 0.7f;
		iTween.ScaleFrom(pn.gameObject,iTween.Hash("x",0.00001f,"y",0.00001f,"time",0.4f,"EaseType","easeInOutExpo"));
		
		
	
	
	}
	
	void callback(int flag)
	{
		if(flag == 1)
		{
            // The threshold and the charge are both the literal 10000. The counter is saved and
            // the package view is told to refresh its unlock button before the coins are deducted.
            if (Global.Coins >= 10000)
            {
                Global.ItemsUnLock++;
                ES2.Save(Global.ItemsUnLock, "Global.ItemsUnLock", Global.JiaMisettings);
				pack.SendMessage("refreashUnlockBtn");
                Global.COSTMONEY(10000);
				NGUITools.PlaySound(ok);
				closeTit();
                
            }
            else
            {
                // The dialog stays open behind the new prompt, which raises its own camera above
                // this one's.
                Instantiate(Resources.Load("UI/TitNOmoney"));
                NGUITools.PlaySound(err);
            }
		}else{
			
			closeTit();
		}
		
	}
	
	private void closeTit()
	{
		 iTween.ScaleTo(pn.gameObject,iTween.Hash("x",0.00001f,"y",0.00001f,"time",0.2,"EaseType","easeInOutExpo","onComplete","Behitdone","onCompleteTarget",gameObject));
	
	}
	
	float max = 0;
	
		private void Behitdone()
	{
		
		uic.camera.depth = -1f;
		
		float cd=float.MinValue;
		UICamera de=null;
		foreach(UICamera c in Array){
			
			if(c != null && c.gameObject.GetInstanceID() != this.gameObject.GetInstanceID()){
			if(cd < c.camera.depth)
			{
				
				cd = c.camera.depth;
				de = c;
			}
			}
			
		}
			if(de != null)
			{
				de.enabled=true;
			}
		Destroy(gameObject,0.1F);
		
	}
}
