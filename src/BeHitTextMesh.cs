/*
 * Puts the object at the given point and eases it 4.5 units up over half a second. When iTween
 * then calls step2done, the object is hidden.
 */
using UnityEngine;

public class BeHitTextMesh : MonoBehaviour
{
    public BeHitTextMesh()
    {
    }
    public void go(Vector3 pss)
    {
        this.transform.position = pss;
        iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.position.y + 4.5, "time", 0.5f,
                 "EaseType", "easeInOutQuad", "onComplete", "step2done"));
    }
    void step2done()
    {
        this.gameObject.SetActive(false);
    }
}
