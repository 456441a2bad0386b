/*
 * Flies this object to a target along a three-point path that peaks 4 units above the midpoint
 * while spinning it about z, then deactivates it when the move completes. Nothing moves until show
 * is called; rrr equal to 1 reverses the spin.
 */
using UnityEngine;

public class Hammerwuqi : MonoBehaviour {
  private GameObject ooobj;
  private Vector3[] path;
  private int ta = 760;
  private void Start() {
  }
  public void show(GameObject obj, int rrr) {
    if (rrr == 1) {
      ta = -760;
    }
    path = new Vector3[3];
    ooobj = obj;
    path[0] = transform.position;
    float dx = (ooobj.transform.position.x + transform.position.x) / 2.0f;
    float dz = (ooobj.transform.position.z + transform.position.z) / 2.0f;
    float dy = (ooobj.transform.position.y + transform.position.y) / 2.0f + 4;
    path[1] = new Vector3(dx, dy, dz);
    path[2] = obj.transform.position;
    iTween.MoveTo(
      gameObject,
      iTween.Hash(
        "path",
        path,
        "time",
        .6f,
        "EaseType",
        "linear",
        "onComplete",
        "step2done"));
    iTween.RotateAdd(
      gameObject,
      iTween.Hash("z", ta, "time", .5f, "EaseType", "easeInQuad"));
  }
  /// <summary>
  /// iTween calls this by name through onComplete, so renaming it would stop the deactivation.
  /// </summary>
  private void step2done() {
    this.gameObject.SetActive(false);
  }
}
