/*
 * When a collider whose GameObject is named exactly "Avery" enters this trigger, deactivates s,
 * then this object.
 */
using UnityEngine;

public class closeshoushi2 : MonoBehaviour
{

    public GameObject s;
	// Use this for initialization
	void Start ()
    {   
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name=="Avery")
        {
            s.SetActive(false);
            // Deactivating itself stops further trigger events until reactivated.
            this.gameObject.SetActive(false);
        }
    }
}
