/*
 * Sends "close" to messageObj when pressed down, not on release.
 */
using UnityEngine;

public class CloseBtn : MonoBehaviour {

	public GameObject messageObj;

	// Use this for initialization
	void Start () {
	
	}

	void OnPress(bool ispress)
	{
		if (ispress)
		{
			messageObj.SendMessage("close");
		}
	}
}
