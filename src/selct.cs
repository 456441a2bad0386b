/*
 * Grows a Projector's orthographic size from 0 when init is called and shrinks it to 0.001 on
 * close, while spinning it about its forward axis. Objects whose name contains "DE" spin the
 * opposite way, open in 0.1s instead of 0.05s and close in 0.1s instead of 0.2s.
 */
using UnityEngine;
public class selct : MonoBehaviour {
	public Projector pro;
	/// <summary>
	/// Spin rate in degrees per second. It stays 0 until init sets it to ±20.
	/// </summary>
	float d=0;
	float tov = 0;
	bool closeflag=true;
	void Awake () {


	}
	void Start () {
		pro = GetComponent<Projector>();


	}

	void HPBar0Tween( float val ) {

		pro.orthographicSize = val;
	}

	void Update () {
	
		transform.Rotate(Vector3.forward * Time.deltaTime*d);
	}

	public void init(float osize){
		tov = osize;
		if(gameObject.name.IndexOf("DE") == -1){
			d  = -20;
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to",tov, "time", 0.05f, "onUpdate", "HPBar0Tween","EaseType","easeInOutQuad"));
		}else{
			d = 20;
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to",tov, "time", 0.1f, "onUpdate", "HPBar0Tween","EaseType","easeInOutQuad"));
		}
	}
	/// <summary>
	/// When flag is false, the projector stays at 0.001 and the object is kept, so init can open it
	/// again.
	/// </summary>
	public void close(bool flag=true){
		closeflag = flag;
		if(gameObject.name.IndexOf("DE") == -1){
			iTween.ValueTo(gameObject, iTween.Hash("from",pro.orthographicSize, "to",0.001f, "time", 0.2f, "onUpdate", "HPBar0Tween","EaseType","easeInOutQuad","onComplete", "step8done", "onCompleteTarget",gameObject));
		}else{
			iTween.ValueTo(gameObject, iTween.Hash("from", pro.orthographicSize, "to",0.001f, "time",  0.1f, "onUpdate", "HPBar0Tween","EaseType","easeInOutQuad","onComplete", "step8done", "onCompleteTarget",gameObject));	
		}
	}
	void step8done(){
		if(closeflag){
			DestroyImmediate(gameObject);
		}
	}
}
