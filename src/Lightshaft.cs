/*
 * Removes its own object in Awake on devices flagged as low-CPU.
 */
using UnityEngine;

public class Lightshaft : MonoBehaviour {
  void Awake() {
    if (Global.isLowCpuDevice) {
      Destroy(this.gameObject);
    }
  }
}
