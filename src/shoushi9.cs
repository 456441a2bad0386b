/*
 * Drops in from a point 25 up and 30 back of Avery, then loops between Avery and Aaron.
 */
using UnityEngine;

public class shoushi9 : MonoBehaviour
{

    private GameObject Avery;
    private GameObject Jessie;
    private Vector3 origin;
    // Use this for initialization
    void Awake()
    {
        // The field Avery holds Aaron and the field Jessie holds Avery. Looking both up in Awake
        // means they are set before Start reads them.
        Avery = GameObject.Find("Aaron");
        Jessie = GameObject.Find("Avery");
    }
    void Start()
    {
        origin = new Vector3(Jessie.transform.position.x + 5, Jessie.transform.position.y + 25, Jessie.transform.position.z - 30f);
        this.transform.position = origin;
        step1();
    }
    void step1()
    {
        // Every cycle restarts from the high start point, so each approach to Avery is a descent.
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", Jessie.transform.position.x +2, "y", Jessie.transform.position.y, "z", Jessie.transform.position.z - 5f, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    void step2()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", Avery.transform.position.x + 2f, "y", Avery.transform.position.y, "z", Avery.transform.position.z - 5f, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }
}
