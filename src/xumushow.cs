/*
 * Fades t1, t2 and t3 in one second apart, then out in the same order, each time the object is
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class xumushow : MonoBehaviour
{
    public GameObject t1;
    public GameObject t2;
    public GameObject t3;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
         StartCoroutine("show");
    }

    IEnumerator show()
    {
        yield return new WaitForSeconds(2);
        TweenAlpha.Begin(t1, 4f, 1f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(t2, 4f, 1f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(t3, 4f, 1f);
        yield return new WaitForSeconds(2);

        // Each fade-out starts just as that object's 4-second fade-in ends: t1 at 6 seconds, t2 at
        // 7 and t3 at 8.
        TweenAlpha.Begin(t1, 4f, 0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(t2, 4f, 0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(t3, 4f, 0f);


    }
}
