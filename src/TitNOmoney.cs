/*
 * Modal prompt that disables every UICamera, puts its own camera above the deepest depth found and
 * scales in. A button callback closes it, first loading the UI/Shop prefab when the flag is
 * non-zero.
 */
using UnityEngine;

public class TitNOmoney : MonoBehaviour {
	
	public GameObject pn;
	public UICamera uic;
	
	UICamera[] Array;
	private Camera uca;


	
	void Start () {
	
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
		// If every depth is at or below zero, max stays 0 and this camera gets depth 1.
		uca.depth = max+1;
		if(!Global.isPad)
		uca.orthographicSize = 0.7f;
		iTween.ScaleFrom(pn.gameObject,iTween.Hash("x",0.00001f,"y",0.00001f,"time",0.4f,"EaseType","easeInOutExpo"));
	
	
	}
	
	void callback(int flag)
	{
		if(flag == 0)
		{
			closeTit();
		}else{
			Instantiate(Resources.Load("UI/Shop")); 
			closeTit();
		}
		
	}
	
	private void closeTit()
	{
		 iTween.ScaleTo(pn.gameObject,iTween.Hash("x",0.00001f,"y",0.00001f,"time",0.2,"EaseType","easeInOutExpo","onComplete","Behitdone","onCompleteTarget",gameObject));
	
	}
	
	float max = 0;
	
		/// <summary>
		/// Re-enables the deepest remaining camera, whatever its depth.
		/// </summary>
		private void Behitdone()
	{
		
		// Dropping to -1 and re-enabling only the highest captured camera hands input back;
		// cameras destroyed in the meantime are skipped.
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
