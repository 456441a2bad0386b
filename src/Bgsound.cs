using UnityEngine;

public class Bgsound : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Kept across scene loads so the background sound carries on without restarting.
        DontDestroyOnLoad(gameObject);
    }
}
