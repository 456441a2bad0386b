/*
 * Runs a five-step pointer loop. It drops from far above and behind Avery to a spot near Avery,
 * then moves near EN2. Next it jumps up and back from EN2 in 0.1 s, and returns in 0.1 s. It then
 * waits half a second and restarts from the high point.
 */
using System.Collections;
using UnityEngine;

public class shoushi911 : MonoBehaviour
{

    private GameObject avery;
    private GameObject en2;
    private Vector3 origin;
    private Vector3 or;
    // Use this for initialization
    void Start()
    {
        avery = GameObject.Find("Avery");
        en2 = GameObject.Find("EN2");
        // The start point is computed once from Avery's position at Start, but later step targets
        // read both characters' current positions.
        origin = new Vector3(avery.transform.position.x + 7.976398f, avery.transform.position.y + 34.90824f, avery.transform.position.z - 44.30611f);
        this.transform.position = origin;
        step1();
    }
    void step1()
    {
        this.transform.position = origin;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", avery.transform.position.x + 2.058144f, "y", avery.transform.position.y + 0.8420196f, "z", avery.transform.position.z - 5.234766f, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    void step2()
    {
        // or stores this EN2 target, so step4 returns to the same spot even if EN2 moves in
        // between.
        or = new Vector3(en2.transform.position.x + 1.063663f, en2.transform.position.y + 0.6956011f, en2.transform.position.z - 3.534440f);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", en2.transform.position.x + 1.063663f, "y", en2.transform.position.y + 0.6956011f, "z", en2.transform.position.z - 3.534440f, "time", 1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step3"));
    }
    /// <summary>
    /// step3 and step5 are coroutines so that they can wait before moving.
    /// </summary>
    IEnumerator step3()
    {
        yield return new WaitForSeconds(0f);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", en2.transform.position.x + 0.4598122f, "y", en2.transform.position.y + 12.36804f, "z", en2.transform.position.z - 20.12880f, "time", .1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step4"));
    }
    void step4()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", or.x, "y", or.y, "z", or.z, "time", 0.1f,
                 "EaseType", "easeInOutQuad", "onComplete", "step5"));
    }
    IEnumerator step5()
    {
        // Holds the pointer near EN2 for half a second before the loop restarts.
        yield return new WaitForSeconds(.5f);
        step1();
    }
}
