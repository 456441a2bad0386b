/*
 * Runs a modal options popup. Start sets both checkboxes from the saved globals, disables every
 * UICamera, re-enables uic above the highest depth and scales the panel in. Sending close scales
 * the panel out, and when that tween completes, Behitdone hands input back. The Array filled in
 * Start is used again at that point.
 */
using UnityEngine;

public class OptionsTit : MonoBehaviour {
    public GameObject pn;
	public UICheckbox musicbox;
	public UICheckbox soundbox;
	public UICamera uic;
	UICamera[] Array;
	Camera uca;
	float max;

	void Start(){


		if(Global.MusicEff){
			musicbox.startsChecked = true;
		}else{
			musicbox.startsChecked = false;
		}
        if(Global.SoundEff){
            soundbox.startsChecked = true;
        }else{
            soundbox.startsChecked = false;
        }

        Array = (UICamera[])FindObjectsOfType(typeof(UICamera));
		foreach(UICamera _camera in Array)
        {
            // max starts at 0, so negative depths never raise it. With camera depths -1 and 3, the
            // popup gets depth 4; with only -1, it gets 1.
            if (_camera.camera.depth > max)
            {
                max = _camera.camera.depth;
            }
            _camera.enabled = false;
		}
		uic.enabled = true;
		uca = uic.camera;
		uca.depth = max + 1;
        if (!Global.isPad)
        {
            uca.orthographicSize = 0.7f;
        }
		iTween.ScaleFrom(pn.gameObject, iTween.Hash("x", .00001, "y", .00001, "time", .4f, "EaseType", "easeInOutExpo"));	
	}

	void close(){
		closeTit ();
	}

	//关闭对话框
	void closeTit()
	{
		iTween.ScaleTo(pn.gameObject, iTween.Hash("x", .00001, "y", .00001, "time", .2, "EaseType", "easeInOutExpo", "onComplete", "Behitdone", "onCompleteTarget", gameObject));
	
	}
	
	void Behitdone()
	{
		// Restores input to the highest remaining UI camera, then destroys the popup after a
		// short delay.
		uic.camera.depth = -1;
		float maxdepth = float.MinValue;
		UICamera maxdepthCamera = null;
		foreach (UICamera _camera in Array)
		{
            // Skips destroyed cameras and any camera on this popup's own object. Only the single
            // deepest of the rest is re-enabled.
            if (_camera != null && _camera.gameObject.GetInstanceID() != gameObject.GetInstanceID())
            {
                if (maxdepth < _camera.camera.depth)
                {
                    maxdepth = _camera.camera.depth;
                    maxdepthCamera = _camera;
                }
            }
		}
		if (maxdepthCamera != null)
		{
			maxdepthCamera.enabled = true;
		}
		Destroy(gameObject,0.1f);
	}
}
