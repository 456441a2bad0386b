/*
 * On each enable, parents itself under TempleUI's cct at a fixed local position and 50x scale,
 * then starts a 0.1-unit bob. It also checks every half second for an object named Swordsman. Once
 * one is found, the running tween is removed and the bob restarts at a second local position.
 */
using System.Collections;
using UnityEngine;

public class shoushi8 : MonoBehaviour
{
    private TempleUI tempui;
    void Start()
    {

    }
    void OnEnable()
    {
        tempui = GameObject.Find("TempleUI").GetComponent<TempleUI>();
        this.transform.parent = tempui.cct.transform;
        this.transform.localPosition = new Vector3(-24.74958f, 7.299898f, -211.2246f);
        this.transform.localScale = new Vector3(50, 50, 50);
        step1();
        StartCoroutine("Armout");
    }
    void step1()
    {
        // Each bob target comes from the position when the step starts, so up and down mirror each
        // other only when each tween finishes.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.position.y + .1, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2"));
    }
    void step2()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.position.y - .1, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step1"));
    }
    IEnumerator Armout()
    {
        if (GameObject.Find("Swordsman") != null)
        {
            iTween tepit = this.gameObject.GetComponent<iTween>();
            if (tepit != null)
            {
                // Removing the iTween component stops the current bob before the jump.
                Destroy(tepit);
            }
            this.transform.localPosition = new Vector3(345.1751f, 113.3082f, -211.2246f);
            step1();
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            // The wait repeats by restarting the coroutine by name.
            StartCoroutine("Armout");
        }
    }
}
