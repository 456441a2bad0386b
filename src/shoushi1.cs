/*
 * Loops the object between two fixed world points. step1 resets it to its start position and moves
 * it to the first point in 0.5 s. step2 moves it to the second point in 1 s. Each step chains to
 * the other.
 */
using UnityEngine;

public class shoushi1 : MonoBehaviour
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
        //-27.45952,3.806456,-13.98452
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -27.45952f, "y", 3.806456f, "z", -13.98452f, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    //-15.2191,2.71331,-15.20555
    void step2()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -15.2191f, "y", 2.71331f, "z", -15.20555, "time", 1.0f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }
}
