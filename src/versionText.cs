/*
 * Shows "v" followed by Global.version in this object's UILabel.
 */
using UnityEngine;

public class versionText : MonoBehaviour {

	void Start () {
		UILabel tex = GetComponent<UILabel>();
		tex.text = "v" + Global.version;
	}

}
