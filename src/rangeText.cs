/*
 * Fades a tk2d sprite's alpha in and out in a repeating two-second cycle. It also moves and scales
 * the sprite in steps that follow the orthographic size of the Projector on its parent object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class rangeText : MonoBehaviour {

	private tk2dSprite m;
	private Color color;
	private Projector pj;
	void Awake () {



	}
	void Start () {
		m = GetComponent<tk2dSprite>();
		color = m.color;
		pj = transform.parent.gameObject.GetComponent<Projector>();
	}

	/// <summary>
	/// Unity stops coroutines when the object is deactivated, so the fade loop is restarted here
	/// each time the object is enabled.
	/// </summary>
	void OnEnable() {
		StartCoroutine("checkcamMove");
		pj = transform.parent.gameObject.GetComponent<Projector>();
	}
	/// <summary>
	/// The alpha rises from 0 to 1 over one second and then falls from 1 to 0 over one second. A
	/// fresh copy of the coroutine is then started by name, so the loop runs until the object is
	/// disabled.
	/// </summary>
	IEnumerator checkcamMove(){
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1f, "onUpdate", "HPBar0Tween"));
		yield return new WaitForSeconds(1f);
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to",0, "time", 1f, "onUpdate", "HPBar0Tween"));
		yield return new WaitForSeconds(1f);
		StartCoroutine("checkcamMove");
	}
	/// <summary>
	/// iTween onUpdate callback. Color is a struct, so the alpha is changed on the cached copy and
	/// the whole color is assigned back.
	/// </summary>
	void HPBar0Tween( float val ) {
		color.a = val;
		m.color=color;
	}
	/// <summary>
	/// The bands are tested in order and the first upper bound that fits wins. For example, size 6
	/// fails the &lt;1 and &lt;=4 tests and gets y 5 and scale 0.4. Above 14 nothing changes.
	/// </summary>
	void Update () {

		if(pj.orthoGraphicSize < 1){
			transform.localPosition = new Vector3(11110f,1.5f,19.95033f);
		}else if(pj.orthoGraphicSize <= 4){
			transform.localPosition = new Vector3(0,1.5f,19.95033f);
			transform.localScale = new Vector3(0.25f, 0.3f, 0.5f);
		}else if(pj.orthoGraphicSize <= 7){
			transform.localPosition = new Vector3(0,5,19.95033f);
			transform.localScale = new Vector3(0.4f, 0.4f, 0.5f);
		}else if(pj.orthoGraphicSize <= 8){
			transform.localPosition = new Vector3(0,6,19.95033f);
			transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}else if(pj.orthoGraphicSize <= 10){
			transform.localPosition = new Vector3(0,7,19.95033f);
			transform.localScale = new Vector3(0.6f, 0.6f, 0.5f);
		}else if(pj.orthoGraphicSize <= 14){
			transform.localPosition = new Vector3(0,10,19.95033f);
			transform.localScale = new Vector3(0.7f, 0.7f, 0.5f);
		}
	}

}
