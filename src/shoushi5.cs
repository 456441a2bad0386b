/*
 * Loops a pointer between Avery and the object named by ObjName, which is found once at Start.
 * Each cycle resets to the start position before a 0.6 s move toward Avery.
 */
using UnityEngine;

public class shoushi5 : MonoBehaviour
{
    private Vector3 origin;
    public string ObjName;
    private GameObject Avery;
    private GameObject farm;

    // Use this for initialization
    void Start()
    {
        farm = GameObject.Find(ObjName);
        origin = this.transform.position;
        step1();
    }
    void step1()
    {
        Avery = GameObject.Find("Avery");
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", Avery.transform.position.x + 2f, "y", 2.562954f, "z", Avery.transform.position.z - 3f, "time", 0.6f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    void step2()
    {
        // farm's position is read on each call, so the pointer follows wherever that object
        // currently is.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", farm.transform.position.x + 2f, "y", 2.71331f, "z", farm.transform.position.z - 3f, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }

}
