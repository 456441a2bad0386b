/*
 * Sends a fireball from a start point toward a target. fire yaws it to face the target on the
 * ground plane, and Update moves it 15 units per second along local x. Every 0.01 s a short sphere
 * cast on the target's layer checks for a hit. A hit deals magic damage once and deactivates the
 * ball 0.3 s later; with no hit, it stops after 3 s and deactivates a second later. fire stops
 * both coroutines first, so a deactivated ball can be reused.
 */
using System.Collections;

using UnityEngine;

public class fireBallBase : MonoBehaviour {
  private Vector3 raytas;
  private int layerMask = 1 << 8;
  private float AttackValue;
  private Vector3 govet;
  private bool isgo = true;
  public ParticleSystem p;
  private RaycastHit hitt;
  private Transform tr;
  private Vector3 dir;
  private Vector3 po1;
  private float attackValu;
  private GameObject fromOb;
  private GameObject boo;
  private CharecterBaseScript hit;
  private void Start() {
    govet = new Vector3(15, 0, 0);
    isgo = true;
  }
  public void fire(
    Vector3 fromVec3,
    CharecterBaseScript tar,
    float attackValue,
    GameObject fromObj,
    GameObject boom = null) {
    attackValu = attackValue;
    fromOb = fromObj;
    boo = boom;
    StopCoroutine("hammerget");
    StopCoroutine("catchemeny");
    isgo = true;
    transform.position = fromVec3;
    tr = transform;
    Quaternion av = Quaternion.identity;
    dir = tar.transform.position;
    po1 = new Vector3(dir.x - tr.transform.position.x, 0, dir.z
      - tr.transform.position.z);
    // Atan2(z, x) gives the angle from +x on the ground plane, and Unity's yaw turns the other
    // way, hence the negation so that local +x faces the target. A target straight along +z gives
    // ds 90 and a yaw of -90.
    float ds = Mathf.Atan2(po1.z, po1.x) * 180 / 3.1415927f;
    av.eulerAngles = new Vector3(0, ds, 0) * -1.0f;
    tr.rotation = av;
    p.Play(true);
    StartCoroutine("hammerget");
    StartCoroutine("catchemeny", tar.gameObject.layer);
  }
  private IEnumerator catchemeny(int laye) {
    Ray ray = new Ray(transform.position, po1);
    // The cast starts at the current position but keeps the direction po1 fixed at fire time,
    // reaching 0.5 units ahead with radius 0.3.
    if (Physics.SphereCast(ray, 0.3f, out hitt, 0.5f, 1 << laye)) {
      hit = hitt.collider.gameObject.GetComponent<CharecterBaseScript>();
      if (hit != null) {
        hit.behit(attackValu, fromOb, boo, Resist.Magic);
      }
      isgo = false;
      StopCoroutine("hammerget");
      yield return new WaitForSeconds(.3f);
      gameObject.SetActive(false);
    } else {
      yield return new WaitForSeconds(.01f);
      // Each miss starts a new coroutine by name instead of looping, which is why
      // StopCoroutine("catchemeny") in fire can end the chain.
      StartCoroutine("catchemeny", laye);
    }
  }
  private IEnumerator hammerget() {
    yield return new WaitForSeconds(3f);
    isgo = false;
    yield return new WaitForSeconds(1f);
    gameObject.SetActive(false);
  }
  void Update() {
    if (isgo) {
      transform.Translate(govet * Time.deltaTime);
    }
  }
}
