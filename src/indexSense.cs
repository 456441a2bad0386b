using UnityEngine;

/// <summary>
/// Creates the background music object only if none exists, so returning to this scene does not
/// make a duplicate.
/// </summary>
public class indexSense : MonoBehaviour {
	public GUITexture ze;
	public GameObject bgsound;
	// Use this for initialization
	void Start () {
		if (GameObject.Find ("Bgsound(Clone)") == null) {
			Instantiate(bgsound);
		}
		ze.pixelInset = new Rect(0,0,Screen.width,Screen.height);
        iTween.MoveFrom(gameObject, new Vector3(-8.223009f, -0.4629912f, 8.39901f), 18);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
