/*
 * Pulses a tk2dSprite's scale forever: shake tweens it from 8 to 15 over 0.2 s and shake1 back to
 * 8 over 0.3 s, each calling the other on completion.
 */
using UnityEngine;

public class IcosShake : MonoBehaviour {
	
	tk2dSprite tk2d;
	// Use this for initialization
	void Start () {
		tk2d = this.GetComponent<tk2dSprite>();
		shake();
	}
	void shake() {
		iTween.ValueTo(gameObject, iTween.Hash("from", 8f, "to", 15f,
												"time", .2f,
												"onUpdate", "HPBar0Tween",
												"EaseType", "linear",
												"onComplete", "shake1"
												));
		
	}
	void shake1() {
		iTween.ValueTo(gameObject, iTween.Hash("from", 15f, "to", 8f,
												"time", .3f,
												"onUpdate", "HPBar0Tween",
												"EaseType", "linear",
												"onComplete", "shake"
												));
		
	}
	void HPBar0Tween(float val)
	{
		tk2d.scale = new Vector3(val,val,10);
	}
}
