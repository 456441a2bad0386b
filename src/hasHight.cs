/*
 * Moves Camera1 along its view axis as the height of the ground under the screen centre changes.
 * Every 0.2 seconds, testhight raycasts from the centre against layer 26 only. When the ray hits a
 * different collider, it shifts the camera by the change in hit height. One second after start,
 * dtec raises the sensitivity of the TBPan on the camera's parent by 0.02.
 */
using UnityEngine;
using System.Collections;

public class hasHight : MonoBehaviour {
    public Camera cam;
    Transform camtrans;
    Vector3 screenCenter;

    TBPan tbpan;
    // Use this for initialization
    void Start()
    {
        cam = GameObject.Find("Camera1").GetComponent<Camera>();

        camtrans = cam.transform;

        tbpan = camtrans.parent.gameObject.GetComponent<TBPan>();

        StartCoroutine("testhight");
        screenCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        StartCoroutine("dtec");
    }

    IEnumerator dtec()
    {
        yield return new WaitForSeconds(1f);
        tbpan.sensitivity = tbpan.sensitivity + 0.02f;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    Ray ray1;
    RaycastHit rayhit;
    Vector3 newpostin;
    int temhitOb;
    float lasthigh;
    float thishight;
    IEnumerator testhight(){
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            ray1 = cam.ScreenPointToRay(screenCenter);
            if (Physics.Raycast(ray1, out rayhit, 1000, 1 << 26))
            {
                // A move happens only when the collider changes. A hit at y 10 after a stored
                // height of 0 gives 40, so the camera moves 40 back along forward. A later hit at
                // y 5 gives 35 - 40 = -5, so the camera moves 5 units along forward.
                if (temhitOb != rayhit.collider.GetInstanceID())
                {
                    temhitOb = rayhit.collider.GetInstanceID();

                    thishight = rayhit.point.y + 30;
                    thishight = thishight - lasthigh;

                    newpostin = camtrans.transform.localPosition + camtrans.forward * thishight * -1;

                    iTween.MoveTo(camtrans.gameObject, iTween.Hash("position", newpostin, "time", 0.2f, "islocal", true, "EaseType", "linear"));

                    lasthigh = rayhit.point.y + 30;
                }
            }
            else
            {
                // When nothing is hit, the stored heights reset and the camera returns to its
                // parent's origin.
                temhitOb = 0;
                thishight = 0;
                lasthigh = 0;
                iTween.MoveTo(camtrans.gameObject, iTween.Hash("position", new Vector3(0,0,0), "time", 0.2f, "islocal", true, "EaseType", "linear"));
            }
        }
    }
}
