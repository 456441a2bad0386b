/*
 * When clicked, sends closeTit to the main object by SendMessage.
 */
using UnityEngine;

public class Back : MonoBehaviour {
		
	public GameObject main;
	
	void Start () {
	
	}
	
	void OnClick()
	{
		this.main.SendMessage("closeTit");
	}
}
