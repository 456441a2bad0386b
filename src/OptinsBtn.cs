/*
 * Instantiates a new copy of the opt prefab on every press down.
 */
using UnityEngine;

public class OptinsBtn : MonoBehaviour {
	public GameObject opt;
	void Start () {
		
		
	}
	void OnPress(bool ispress){
		if (ispress)
        {
            Instantiate(opt);  
          
        }
	}
}
