/*
 * Loops a pointer between Jessie and a point at x -21.2191. Jessie's position is captured only
 * once, at Start, so later movement by Jessie is not followed.
 */
using UnityEngine;

public class shoushi1_2 : MonoBehaviour
{
    private Vector3 origin;
    private Vector3 orjessie;
    // Use this for initialization
    void Start()
    {
        origin = this.transform.position;
        orjessie = GameObject.Find("Jessie").transform.position;
        step1();
    }
    void step1()
    {
        // Each cycle restarts from the captured start, not from where step2 ended.
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", orjessie.x + 1.5f, "y", 2.562954f, "z", orjessie.z - 2f, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    void step2()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -21.2191f, "y", 2.71331f, "z", orjessie.z, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }
}
