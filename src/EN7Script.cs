/*
 * Drives one enemy type's targeting and its death and attack effects through the
 * CharecterBaseScript cached at Start. En7Find sets the state to Idle while Global.iszhanting is
 * set. Otherwise it attacks a randomly chosen collider within attackDistance or falls back to
 * Idle, and when HP is zero or below it sets Death. DoEn7Death plays sounds and, for flag 0,
 * spawns an effect and removes the object.
 */
using UnityEngine;

public class EN7Script : MonoBehaviour {
	private CharecterBaseScript charctbase;
	public GameObject zhongliboom;
	public AudioClip[] death;
	public AudioClip[] attack;
	private Collider[] anyenemy1;
	// Use this for initialization
	void Start () {
		charctbase=GetComponent<CharecterBaseScript>();
	}
	
	 void En7Find() {
		if (Global.iszhanting) {
			charctbase.currentStatus=CharecterStatusEnum.Idle;
			return;
		}
		if (charctbase.HPValue>0) {
			// The sphere's radius is the attack range, and only colliders on FindLayer count as
			// candidates.
			anyenemy1=Physics.OverlapSphere(transform.position, charctbase.attackDistance, charctbase.FindLayer);
			
			charctbase.attackObject=null;
			if(anyenemy1.Length>0)
			{
				charctbase.attackObject=anyenemy1[Random.Range(0, anyenemy1.Length)].gameObject;
			}
			if(charctbase.attackObject!=null)
			{
				charctbase.Attack(charctbase.attackObject);
				charctbase.RotateTowards(charctbase.attackObject.transform.position);
			}
			else
			{
				charctbase.currentStatus=CharecterStatusEnum.Idle;
			}
		}else {
			charctbase.currentStatus=CharecterStatusEnum.Death;
		}
		
	}
	/// <summary>
	/// Flag 0 is the death event. Flag 1 only plays an attack sound, and any other value does
	/// nothing.
	/// </summary>
	void DoEn7Death(int flag) {
		if (flag==0) {
			Instantiate(zhongliboom,transform.position,Quaternion.identity);
			NGUITools.PlaySound(death[Random.Range(0,death.Length)]);
			// The 0.1 second delay lets the spawned effect and sound start before the object
			// disappears.
			Destroy(this.gameObject,0.1f);
		}else if(flag==1){
			NGUITools.PlaySound(attack[Random.Range(0,attack.Length)]);
		}
	}
}
