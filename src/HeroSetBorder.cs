/*
 * Selection frame that attaches to a given object with a quick fade-in and shrink; Close detaches
 * it and moves it to a fixed world position.
 */
using UnityEngine;

public class HeroSetBorder : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

    public void show(GameObject gm)
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        transform.parent = gm.transform;
        transform.localPosition = new Vector3(-1, -4, 0);
        transform.localScale = new Vector3(120, 100, 1);
        // A zero-duration tween sets alpha to 0 at once, so every fade starts from transparent.
        TweenAlpha.Begin(this.gameObject, 0f, 0f);
        TweenAlpha.Begin(this.gameObject, 0.2f, 1);
        TweenScale.Begin(this.gameObject, 0.2f, new Vector3(116, 94, 1));
    }

    public void Close()
    {
        transform.parent = null;
        transform.position = new Vector3(11600, 94, 1);
    }

}
