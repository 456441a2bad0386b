/*
 * Loops a pointer between Avery and EN1. step1 snaps back to the start point and moves near Avery;
 * step2 moves near EN1. Each iTween completion calls the other step.
 */
using UnityEngine;

public class fesshoushi2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        en1 = GameObject.Find("EN1");
        origin = this.transform.position;
        step1();
    }

    void step1()
    {
        // Avery is looked up again on each cycle, so its current position is used.
        Avery = GameObject.Find("Avery");
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", Avery.transform.position.x + 2f, "y", 2.562954f, "z", Avery.transform.position.z - 3f, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }

    void step2()
    {
        // Once EN1 is destroyed, the pointer hides, and the loop ends because no further tween is
        // started.
        if (en1 != null)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", en1.transform.position.x + 2f, "y", 2.71331f, "z", en1.transform.position.z - 3f, "time", 1f,
                     "EaseType", "easeInOutQuad", "onComplete", "step1"));
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    private Vector3 origin;
    private GameObject Avery;
    public GameObject en1;
}
