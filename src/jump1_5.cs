/*
 * Moves any collider entering this trigger 35 units toward negative world X, keeping Y and Z.
 */
using UnityEngine;

public class jump1_5 : MonoBehaviour
{

    // Use this for initialization
    private void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {

        other.transform.position = ((new Vector3(other.transform.position.x - 35, other.transform.position.y, other.transform.position.z)));
    }
}
