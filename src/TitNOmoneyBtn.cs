/*
 * Forwards a click to the target's callback method with this button's flag.
 */
using UnityEngine;

public class TitNOmoneyBtn : MonoBehaviour {
	
	public GameObject m;
	
	public int flag;
	
	void Start () {
	
	}
	
	void OnClick()
	{
		
		m.SendMessage("callback",flag);
	
	
	}
	
}
