/*
 * Loops a pointer between Aaron and a point at x -21.2191. The field orjessie holds Aaron's
 * position, captured only once at Start.
 */
using UnityEngine;

public class shoushi1_3 : MonoBehaviour
{
    private Vector3 origin;
    private Vector3 orjessie;
    // Use this for initialization
    void Start()
    {
        origin = this.transform.position;
        orjessie = GameObject.Find("Aaron").transform.position;
        step1();
    }
    void step1()
    {
        // Each cycle restarts from the original start, so the pointer jumps back before every 0.5
        // s move.
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", orjessie.x + 1.5f, "y", 2.562954f, "z", orjessie.z - 2f, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    void step2()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -21.2191f, "y", 2.71331f, "z", orjessie.z - 1, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }
}
