/*
 * Shows a localized modal message above every other NGUI camera and removes itself when a button
 * callback arrives. Start disables all UICameras, raises its own camera above the highest depth
 * found and scales the panel in. callback scales it out, and the tween's completion calls
 * Behitdone, which restores one camera and destroys the object.
 */
using UnityEngine;

public class TitAlert : MonoBehaviour
{

	public GameObject pn;
	public UICamera uic;
	private Camera uca;
	UICamera[] Array;
	GameObject pack;
	public UILocalize text;
	void Start ()
	{
		pack = GameObject.Find ("PackageContent");
		
		Array = (UICamera[])GameObject.FindObjectsOfType (typeof(UICamera));

		foreach (UICamera b in Array)
			{
				if (b.camera.depth > max)
				{
					max = b.camera.depth;
				}
				b.enabled = false;
			}
			
			uic.enabled = true;
			uca = uic.camera;
			uca.depth = max + 1;
			if (!Global.isPad)
				uca.orthographicSize = 0.7f;
				iTween.ScaleFrom (pn.gameObject, iTween.Hash ("x", 0.00001f, "y", 0.00001f, "time", 0.4f, "EaseType", "easeInOutExpo"));
	}
	
	public void show(string v)
	{
		text.key=v;
		text.Localize ();
	}
	/// <summary>
	/// Disabling the localizer stops it from replacing the raw text set here.
	/// </summary>
	public void showText(string v)
	{
		UILabel A =text.GetComponent<UILabel>();
		text.enabled = false;
		A.text = v;
		
	}
	
	void callback (int flag)
	{
		closeTit ();
	}
	
	private void closeTit ()
	{
		// Behitdone is named by string as the onComplete handler, so renaming the method breaks
		// the close.
		iTween.ScaleTo (pn.gameObject, iTween.Hash ("x", 0.00001f, "y", 0.00001f, "time", 0.2, "EaseType", "easeInOutExpo", "onComplete", "Behitdone", "onCompleteTarget", gameObject));
		
	}

	
	private void Behitdone ()
	{
		uic.camera.depth = -1f;
		float cd = float.MinValue;
		UICamera de = null;
		foreach (UICamera c in Array)
			{
			if (c != null && c.gameObject.GetInstanceID () != gameObject.GetInstanceID ())
				{
					if (cd < c.camera.depth)
					{
						cd = c.camera.depth;
						de = c;
					}
				}
			}
			if (de != null)
			{
				de.enabled = true;
			}
			Destroy (gameObject,0.1F);
	}
	
	float max = 0; 
}
