/*
 * Loops a pointer between Jessie and Aaron. en1 is set to Aaron at Start, which replaces any value
 * set in the Inspector. Jessie is looked up again on each step1.
 */
using UnityEngine;

public class shoushi4_2 : MonoBehaviour
{
    private Vector3 origin;
    private GameObject Jessie;
    public GameObject en1;
    // Use this for initialization
    void Start()
    {
        en1 = GameObject.Find("Aaron");
        origin = this.transform.position;
        step1();
    }
    void step1()
    {
        Jessie = GameObject.Find("Jessie");
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", Jessie.transform.position.x + 2f, "y", 2.562954f, "z", Jessie.transform.position.z - 3f, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    void step2()
    {
        // Once Aaron is destroyed, en1 compares equal to null in Unity, so the pointer hides and
        // the loop stops.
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
}
