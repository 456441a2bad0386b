/*
 * Drives a boss character's attack cycle through the shared CharecterBaseScript state. En3BossFind
 * picks a target in range, En3BosAttack sets the Attack status and cross-fades one of two attack
 * animations, and DoEn3BossAttack carries out the effect for a given step number. Attack1 deals
 * single-target damage through doAttack and launches a short-lived df1 effect, while Attack2 deals
 * half damage to every living non-Crystal character in a wider sphere and shakes the camera.
 * attackflag links the two: after five Attack1 hits it drops to -1 to force Attack2, and the
 * Attack2 hit restores it from oriattackflag.
 */
using UnityEngine;
using System.Collections;

public class EN3BossScript : MonoBehaviour
{
	private CharecterBaseScript charctbase;
	private Camera cam;
	/// <summary>
	/// Highest roll (0–9) that still picks Attack1: 8 gives Attack1 nine times in ten, and -1
	/// forces Attack2. Start sets it to 8 whatever the Inspector holds.
	/// </summary>
	public int attackflag =8;
	public GameObject df1;
	public GameObject boom;
	public AudioClip[] laght;
	public AudioClip[] attack1;
	public AudioClip death;
	private float tepattackval;

	// Use this for initialization
	void Start ()
	{
		cam = GameObject.Find("Camera1").GetComponent<Camera>();
		charctbase = this.GetComponent<CharecterBaseScript> ();
		attackflag = 8;
		StartCoroutine("step1"); 
		// Captured after attackflag is set to 8, so the restore in step 1 returns it to 8.
		oriattackflag = attackflag;
	}
	
	
	IEnumerator step1() {
		yield return new WaitForSeconds(0.2f);   
		GoAttack goatk = this.gameObject.AddComponent<GoAttack>();
		goatk.todo(true);
	}
	
	private Collider[] anyenemy1;
	/// <summary>
	/// Keeps the current targetGameobject if it is still inside the attack sphere, otherwise falls
	/// back to the first collider found. That collider becomes targetGameobject only when there was
	/// none. With nothing in range the status drops to Idle.
	/// </summary>
	void En3BossFind()
	{
		if (charctbase.HPValue > 0)
		{
			anyenemy1 = Physics.OverlapSphere(transform.position, charctbase.attackDistance, charctbase.FindLayer);
			// Cleared first so a target from an earlier call does not survive when nothing is in
			// range.
			charctbase.attackObject = null;

			if (anyenemy1.Length > 0)
			{				
				if (charctbase.targetGameobject == null)
				{
					charctbase.attackObject = anyenemy1[0].gameObject;
					charctbase.targetGameobject = charctbase.attackObject;		
				}
				else
				{
					foreach (Collider c in anyenemy1)
					{						
						if ( c.gameObject.GetInstanceID() == charctbase.targetGameobject.GetInstanceID())
						{
							charctbase.attackObject = charctbase.targetGameobject;
							break;
						}
					}
					
					if ( charctbase.attackObject == null)
					{
						charctbase.attackObject = anyenemy1[0].gameObject;
					}
				}
			}
			
			if (charctbase.attackObject != null)
			{
				En3BosAttack(charctbase.attackObject);
				
				charctbase.RotateTowards(charctbase.attackObject.transform.position);
			}
			else
			{
				charctbase.currentStatus = CharecterStatusEnum.Idle;
			}
		}
		else
		{	
			charctbase.currentStatus = CharecterStatusEnum.Death;			
		}
	}
	
	private void En3BosAttack(GameObject OBJ)
	{
		charctbase.currentStatus = CharecterStatusEnum.Attack;   
		// Integer Random.Range excludes the upper bound, so the roll is 0–9; with attackflag 8,
		// only a 9 chooses Attack2.
		int myatkfalg = Random.Range(0,10);
		if(myatkfalg<=attackflag){
			if (charctbase.isRgiht)
			{			
				charctbase.animation.CrossFade("Attack1");
			}
			else
			{			
				charctbase.animation.CrossFade("Attack1L");
			}
		}else{
			if (charctbase.isRgiht)
			{			
				charctbase.animation.CrossFade("Attack2");
			}
			else
			{			
				charctbase.animation.CrossFade("Attack2L");
			}
		}
	}
	
	public int atk1Count=0;
		
	void  DoEn3BossAttack(int atkFlag)
	{   
		if(atkFlag==0){
			// Counts Attack1 hits; on the fifth, the count resets and attackflag -1 makes the next
			// roll always pick Attack2.
			atk1Count++;
			if(atk1Count>4){
				atk1Count=0;
				attackflag=-1;
			}
			// Flag 1 means full damage, since doAttack scales only flag 2 (by 0.3).
			doAttack(1);
			GameObject etpgameobj;
			if (charctbase.isRgiht){			
				etpgameobj = (GameObject) Instantiate(df1, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
				// The effect travels 6 units right (or 7 left) over 0.4 s and is destroyed at 0.5
				// s, just after the move ends.
				iTween.MoveTo(etpgameobj, new Vector3(transform.position.x+6, transform.position.y, transform.position.z), 0.4f);			
			}else{
				etpgameobj = (GameObject) Instantiate(df1, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(new Vector3(0,180,0)));
				iTween.MoveTo(etpgameobj, new Vector3(transform.position.x-7, transform.position.y, transform.position.z), 0.4f);
			}
			Destroy(etpgameobj, 0.5f);
			
			
		}else if(atkFlag == 1){			
			if (charctbase.HPValue > 0)
			{
				// Reaches 6 units beyond the normal attack distance; each living non-Crystal
				// character found takes half a random damage roll as Magic and is pushed 5 away
				// from the boss.
				anyenemy1 = Physics.OverlapSphere(transform.position, charctbase.attackDistance+6, charctbase.FindLayer);
				charctbase.attackObject = null;
				
				if (anyenemy1.Length > 0)
				{				
					CharecterBaseScript etpbaseScript;
					foreach (Collider c in anyenemy1)
					{		
						if (c!= null){
							etpbaseScript = c.GetComponent<CharecterBaseScript>();
							if (etpbaseScript!=null && etpbaseScript.HPValue > 0 && etpbaseScript.Chartcer !=CharecterEnum.Crystal){
								tepattackval= Random.Range(charctbase.attackValueL,charctbase.attackValueH);
								tepattackval=tepattackval*0.5f;
								etpbaseScript.behit(tepattackval, gameObject,null,Resist.Magic);
								etpbaseScript.bePush(5,transform.position);
							}
						}
					}
				}			
				Instantiate(boom,new Vector3(transform.position.x, transform.position.y-2.754879f, transform.position.z+0.6897984f),Quaternion.Euler(new Vector3(90,0,0)));
				iTween.ShakePosition (cam.transform.parent.gameObject, new Vector3(1f,1f,1f),0.8f);
				// Restores the Attack1 odds after the forced Attack2, but only when the original
				// value is above zero.
				if(oriattackflag>0){
					attackflag = oriattackflag;
				}
				// laght needs at least four clips, since indices 0–3 are used.
				NGUITools.PlaySound(laght[3]);
			}
			else
			{				
				charctbase.currentStatus = CharecterStatusEnum.Death;
			}
		}else if(atkFlag == 5){
			NGUITools.PlaySound(laght[0]);
		}
		else if(atkFlag == 10){
			// Roll 0–9: 8 and 6 each play a different laugh clip, so a sound plays two times in
			// ten.
			int myrandflag = Random.Range(0,10);
			if(myrandflag == 8){
				NGUITools.PlaySound(laght[1]);
			}else if(myrandflag == 6){
				NGUITools.PlaySound(laght[2]);
			}			
		}else if(atkFlag == 14){
			NGUITools.PlaySound(death);
		}
	}
	
	public int oriattackflag = 0;
		
	/// <summary>
	/// Damages the current attackObject only while both it and the boss are alive. Otherwise it
	/// clears attackObject, forgets a targetGameobject whose layer differs from the boss's, and
	/// goes Idle.
	/// </summary>
	void doAttack(int flag)
	{
		if ( charctbase.HPValue >0)
		{			
			if (charctbase.attackObject != null)
			{
				CharecterBaseScript attBase = (CharecterBaseScript)charctbase.attackObject.GetComponent("CharecterBaseScript");
				
				if ( attBase != null)
				{
					if ( attBase.HPValue > 0)
					{				
						tepattackval= Random.Range(charctbase.attackValueL,charctbase.attackValueH);
				
						if (flag == 2)
						{
							tepattackval = tepattackval*0.3f;				
						}  	
	          			attBase.behit( tepattackval, gameObject,Global.CFXM_Hit_A_Red, charctbase.resist );
						NGUITools.PlaySound(attack1[Random.Range(0,attack1.Length)]);						
					}
					else
					{
					
						charctbase.attackObject = null;
						
						if (charctbase.targetGameobject != null)
						{
							if ( charctbase.targetGameobject.layer != gameObject.layer)
							{
								charctbase.targetGameobject=null;
							}
						}
						
						charctbase.currentStatus = CharecterStatusEnum.Idle;
					}
				}
				else
				{
					
					charctbase.attackObject = null;
					
					if (charctbase.targetGameobject != null)
					{
						if ( charctbase.targetGameobject.layer != gameObject.layer)
						{
							charctbase.targetGameobject=null;
						}
					}
				
					charctbase.currentStatus = CharecterStatusEnum.Idle;
				}
				   
			}
			else
			{		
					
				if (charctbase.targetGameobject != null)
				{
					if ( charctbase.targetGameobject.layer != gameObject.layer)
					{
						charctbase.targetGameobject=null;
					}
				}	
				
				charctbase.currentStatus = CharecterStatusEnum.Idle;
			}
		}
		else
		{
			charctbase.currentStatus = CharecterStatusEnum.Death;
		}
	}
}
