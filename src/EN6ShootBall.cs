/*
 * Launches a projectile that arcs toward a target and freezes it on arrival. init must be called
 * after spawning: it builds a three-point iTween path and starts the flight. When the flight ends,
 * stepdone spawns an ice block under the target, deals magic damage, plays a freeze sound, freezes
 * the target after 0.2 seconds, and then destroys the projectile.
 */
using UnityEngine;
using System.Collections;

public class EN6ShootBall : MonoBehaviour {
	public GameObject iceblock;
	public AudioClip shoot;
	public AudioClip[] freeze;
	private CharecterBaseScript target;
	private GameObject ori;
	private BetterList<Vector3> aapath=new BetterList<Vector3>();
	private float x;
	private float z;
	private float hit;
	
	void Start() {
		
	}
	/// <summary>
	/// The sideways x offset points away from the facing side (isright gives -3 to -1). The z
	/// offset first moves away from the target: a ball at z=5 aiming at z=0 gets a midpoint around
	/// z=6 to 8.
	/// </summary>
	public void init(CharecterBaseScript tat,float hitblood,bool isright,GameObject oriobj) {
		target=tat;	
		aapath.Clear();
		hit=hitblood;
		ori=oriobj;
		aapath.Add(transform.position);
		
		if (isright) {
			x=Random.Range(-3f,-1f);
		}else {
			x=Random.Range(1f,3f);
		}
		if (transform.position.z>tat.transform.position.z) {
			z=Random.Range(1f,3f);
		}else {
			z=Random.Range(-3f,-1f);
		}
		aapath.Add(new Vector3(transform.position.x+x,transform.position.y+Random.Range(2f,5f),transform.position.z+z));
		// The endpoint is taken once at launch, one unit below the target, so the flight does not
		// follow a target that moves.
		aapath.Add(new Vector3(tat.transform.position.x,tat.transform.position.y-1f,tat.transform.position.z));
		// The flight takes a random 0.25 to 1 second, and then stepdone is named as the completion
		// callback on this object.
		iTween.MoveTo(gameObject,iTween.Hash("path",aapath.ToArray(),"time",Random.Range(0.25f,1f),
			"orienttopath",true,"looktime",0.1f,"easetype",iTween.EaseType.easeInOutCubic,
			"onComplete","stepdone","onCompleteTarget",this.gameObject));
		NGUITools.PlaySound(shoot);
		
	}
	IEnumerator stepdone() {
		if (target!=null) {
			Vector3 tempos=new Vector3(target.transform.position.x,target.transform.position.y-3.2f,target.transform.position.z+1f);
			GameObject.Instantiate(iceblock,tempos,Quaternion.Euler(new Vector3(0f,Random.Range(0,360),0f)));	
			if (target!=null) {
				target.behit(hit,ori,null,Resist.Magic);
			}
			NGUITools.PlaySound(freeze[Random.Range(0,freeze.Length)]);
			
			yield return new WaitForSeconds(0.2f);
			// The target is checked again after the wait because it may have been destroyed during
			// those 0.2 seconds.
			if (target!=null) {
				target.freeZe(4);
			}
		}
		// The projectile is removed whether or not a target still existed.
		Destroy(this.gameObject);
	}
	void Update() {
		
	}
}
