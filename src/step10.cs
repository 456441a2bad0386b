/*
 * When Avery enters this trigger, it destroys the object named shoushi5 and then itself, so it
 * fires only once.
 */
using UnityEngine;

public class step10 : MonoBehaviour
{
    private GameObject shoushi5;
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Avery")
        {

            shoushi5 = GameObject.Find("shoushi5");
            Destroy(shoushi5);
            Destroy(this.gameObject);
        }
    }
}
