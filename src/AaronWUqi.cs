/*
 * Hides the macball object at start whenever the loaded scene is named "upgrade".
 */
using UnityEngine;

public class AaronWUqi : MonoBehaviour {
	public GameObject exp1;
	public GameObject bullet;
	public GameObject exp2;
	public GameObject macball;

	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "upgrade")
		{
			macball.SetActive(false);
		}
	}
}
