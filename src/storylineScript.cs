using UnityEngine;

/// <summary>
/// Start is empty. The class holds only a single field.
/// </summary>
public class storylineScript : MonoBehaviour
{
    GameObject DHKro;
    // Use this for initialization
    void Start()
    {

    }
}
