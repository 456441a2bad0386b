/*
 * Loops the object between two fixed world points, reset to its start position before each cycle.
 * It takes 0.5 s out and 1 s back, and each completion calls the other step.
 */
using UnityEngine;

public class shoushi4 : MonoBehaviour
{
    private Vector3 origin;
    // Use this for initialization
    void Start()
    {
        origin = this.transform.position;
        step1();
    }
    void step1()
    {
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -33.09974f, "y", 2.359211f, "z", -2f, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    //x:-35.09974	y:1.86997	z:-13.11944
    void step2()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -35.09974f, "y", 1.86997f, "z", -13.11944f, "time", 1.0f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }
}
