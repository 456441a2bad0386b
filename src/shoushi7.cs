/*
 * Repeats one 1-second glide toward a point just above teleport1. Each glide starts from a spot 2
 * right, 6 up and 8 back of it, because onComplete calls step1 again and step1 snaps back there.
 */
using UnityEngine;

public class shoushi7 : MonoBehaviour
{
    private GameObject teleport1;
    private Vector3 origin;
    // Use this for initialization
    void Start()
    {
        teleport1 = GameObject.Find("teleport1");
        // The start point is computed once, so it does not follow teleport1 if teleport1 later
        // moves.
        origin = new Vector3(teleport1.transform.position.x + 2f, teleport1.transform.position.y + 6, teleport1.transform.position.z - 8f);
        this.transform.position = origin;
        step1();
    }
    void step1()
    {
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", teleport1.transform.position.x + 1f, "y", teleport1.transform.position.y + 2f, "z", teleport1.transform.position.z - 1f, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }
}
