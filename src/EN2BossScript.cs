/*
 * Drives a boss enemy: it picks a target within reach, alternates between melee swings and a
 * ranged special move, and freezes the characters caught by that move. En2BossFind picks the
 * target and calls EN2bossAttack, which either plays Attack1/Attack2 or runs to a random point and
 * starts actk2, which plays Attack3 after a delay. DoEn2BossAttack with 0 deals melee damage
 * through doAttack; any other value resets the counters and starts dodazhao against a random team
 * member. attackflag, atk1Count, isdodazhao and charctbase's attackObject/targetGameobject are
 * shared across these steps.
 */
using UnityEngine;
using System.Collections;

public class EN2BossScript : MonoBehaviour {
	
	private CharecterBaseScript charctbase;
	private Camera cam;
	/// <summary>
	/// Threshold compared with a roll of 0 to 9 in EN2bossAttack. At 8, rolls 0–8 (90%) melee and a
	/// roll of 9 starts the special. At -1, no roll can pass, so the special is forced.
	/// </summary>
	public int attackflag=8;
	private Collider[] anyenemy1;
	
	public GameObject iceblock;
	
	public AudioClip[] laght;
	public AudioClip[] yiban;
	public AudioClip[] attack1;
	public AudioClip[] freeze;
	
	public GameObject df1;
	/// <summary>
	/// Copy of attackflag taken in Start, restored after each special only if it is above zero.
	/// </summary>
	public int oriattackflag;
	/// <summary>
	/// Counts melee hits; after the fifth hit it resets to 0 and attackflag becomes -1.
	/// </summary>
	public int atk1Count;
	/// <summary>
	/// While true, En2BossFind only crossfades Attack3 and skips targeting.
	/// </summary>
	public bool isdodazhao;
	private Collider[] anyenemy2;
	private float tepattackval;
	
	public AudioClip deathsd;
	
	void Start () {
	
		cam=GameObject.Find("Camera1").GetComponent<Camera>();
		
		
		charctbase=GetComponent<CharecterBaseScript>();
		GoAttack hp = gameObject.AddComponent<GoAttack>();
		hp.todo(true);
		isdodazhao=false;
		oriattackflag=attackflag;
		
	}
	private void En2BossFind()
	{
		
		
		if (charctbase.HPValue>0)
		{
		
		// Returns before any targeting or status change while Global.iszhanting is set.
		if(Global.iszhanting==true){return;}
		if(isdodazhao)
		 {
		   if(charctbase.isRgiht==true)
		   {
				 charctbase.animation.CrossFade("Attack3");
		   }
		   else
		   {
		  
				 charctbase.animation.CrossFade("Attack3L");
		   }
		  return;
		 }
		 
		// attackObject is cleared on every pass so that a target which left the sphere is not
		// attacked.
		anyenemy1= Physics.OverlapSphere (transform.position, charctbase.attackDistance,charctbase.FindLayer);
		charctbase.attackObject=null;
		if(anyenemy1.Length>0)
		{
			
		    // A remembered target still inside the sphere (matched by instance ID) is kept.
		    // Otherwise the first collider found is used, without replacing targetGameobject.
		    if(charctbase.targetGameobject==null)
		    {
				charctbase.attackObject = anyenemy1[0].gameObject;
				charctbase.targetGameobject=charctbase.attackObject;
				
			}
			else
			{
				foreach( Collider theCollider in anyenemy1)  {
					 if(theCollider.gameObject.GetInstanceID()==charctbase.targetGameobject.GetInstanceID())
					  {
						 charctbase.attackObject=charctbase.targetGameobject;
						 break;
					  }
				 }
				 if(charctbase.attackObject==null)
				 {
					  charctbase.attackObject=anyenemy1[0].gameObject;
				 } 
			 }
				 
		}
		if(charctbase.attackObject!=null)
		{
				
				EN2bossAttack(charctbase.attackObject);
				
				charctbase.RotateTowards(charctbase.attackObject.transform.position);
		}
		else
		{
			// With nothing in range and attackflag at -1 (special pending), no GoAttack is
			// re-added and no yiban sound plays.
			if(attackflag>=0)
			{
			if(GetComponent<GoAttack>()==null)
			{
				GoAttack hp = gameObject.AddComponent<GoAttack>();
				hp.todo(true);
			}
			 NGUITools.PlaySound(yiban[Random.Range(0,yiban.Length)]);		  
			}
			charctbase.currentStatus = CharecterStatusEnum.Idle;	
		}
	  }
	  else
	  {
	    charctbase.currentStatus = CharecterStatusEnum.Death;	
	  }
	 
		
	}
	private void EN2bossAttack(GameObject OBJ)
	{
		 
		charctbase.currentStatus = CharecterStatusEnum.Attack;	
		// Integer overload, so flag1 is 0–9. With attackflag 8: flag1 3 plays Attack1, 7 plays
		// Attack2, and 9 goes to the run branch.
		int flag1=Random.Range(0, 10);
		Debug.Log(flag1.ToString()+"add"+attackflag.ToString());
		if(flag1<=attackflag)
		{
		
			if(charctbase.isRgiht==true)
		   {
			 if(flag1<5)
			 {
			 	charctbase.animation.CrossFade("Attack1");
			 }
			 else
			 {
			 	charctbase.animation.CrossFade("Attack2");
			 }
		   }
		   else
		   {
		  
			  if(flag1<5)
			 {
			 	charctbase.animation.CrossFade("Attack1L");
			 }
			 else
			 {
			 	charctbase.animation.CrossFade("Attack2L");
			 }
		   }
		}
		else
		{   
			 // Integer bounds with an exclusive maximum give x 284–421 and z 16–142 at a fixed
			 // height.
			 charctbase.runto(new Vector3(Random.Range (284, 422),18.476810f,Random.Range (16, 143)));
			 // Stopping by name first leaves only one pending actk2 when the special is chosen
			 // again.
			 StopCoroutine("actk2");
		     StartCoroutine("actk2");
		     isdodazhao=true;
			
		}
		
	}
	
	private IEnumerator actk2()  {
		
			// Integer bounds, so the wait is 2, 3, 4 or 5 whole seconds.
			yield return new WaitForSeconds(Random.Range(2,6));
		   
		    // Clears targets and halts running and navigation so the boss stands still for
		    // Attack3.
		    charctbase.attackObject=null;
			charctbase.targetGameobject=null;
			charctbase.isrun=false;
			charctbase.NavAge.Stop(false);
		  
			charctbase.currentStatus= CharecterStatusEnum.Attack;
			 if(charctbase.isRgiht)
		     { 
			   charctbase.animation.Play("Attack3");
		     }
		     else
		     {
		  
				 charctbase.animation.Play("Attack3L");
		     }
			
		
	 }
	private void DoEn2BossAttack(int atkFlag)
	{
		if(atkFlag==0)
		{
			atk1Count++;
			// Example: atk1Count 4 becomes 5 on this hit, which exceeds 4, so it resets and
			// attackflag drops to -1.
			if(atk1Count>4)
			{
				atk1Count=0;
				attackflag=-1;
			}
			doAttack(1);
			GameObject a1;
			if(charctbase.isRgiht==true)
		   {
			   // The effect spawns 3 units up, slides 6 units along x toward the facing side over
			   // 0.4 s, and is destroyed at 0.5 s.
			   a1=(GameObject)Instantiate(df1,new Vector3(transform.position.x,transform.position.y+3, transform.position.z),Quaternion.identity);
			   iTween.MoveTo(a1,iTween.Hash ("position",new Vector3(transform.position.x+6,transform.position.y+3, transform.position.z),
											 "time",0.4f));
			}
			else
			{
			 
			  a1=(GameObject)Instantiate(df1,new Vector3(transform.position.x,transform.position.y+3, transform.position.z),Quaternion.Euler(new Vector3(0,180,0)));
			   iTween.MoveTo(a1,iTween.Hash ("position",new Vector3(transform.position.x-6,transform.position.y+3, transform.position.z),
											 "time",0.4f));
			}
			Destroy(a1,0.5f);
			
		}
		
		else
		{
			if(charctbase.HPValue>0)
		   {
		    atk1Count=0;
			// If the original flag was 0 or less, attackflag keeps its current value, which may be
			// -1.
			if(oriattackflag>0)
			{
			  attackflag=oriattackflag;
			}
			Debug.Log("dodazhao"+attackflag.ToString());
			isdodazhao=false;
			charctbase.attackObject=null;
			// A single random pick: a null, dead or Crystal member gives no target, and the boss
			// goes Idle.
			int flag2=Random.Range(0, Global.myteam.Count);
			if(Global.myteam[flag2]!=null)
			{
			  if(Global.myteam[flag2].HPValue>0&&Global.myteam[flag2].Chartcer!=CharecterEnum.Crystal)
			  {
				charctbase.attackObject = Global.myteam[flag2].gameObject;
			  }
			  
			  }
		       if(charctbase.attackObject!=null)
		      {
				StartCoroutine("dodazhao",charctbase.attackObject);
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
	}
	private IEnumerator dodazhao(GameObject obj)
	{
		// The 5-unit freeze area is centred where the target stands after the 0.5 s delay.
		yield return new WaitForSeconds(0.5f);
		anyenemy2= Physics.OverlapSphere (obj.transform.position, 5,charctbase.FindLayer);
		if(anyenemy2.Length>0)
		{
			foreach( Collider ttt in anyenemy2)  {
			  if(ttt!=null)
			  {
			   CharecterBaseScript tep = ttt.GetComponent<CharecterBaseScript>();
					      if(tep!=null&&tep.HPValue>0&&tep.Chartcer!=CharecterEnum.Crystal)
						  {
							// The ice block sits 3.2 below and 1 forward in z of the victim, with
							// a random yaw.
							Vector3 ops= new Vector3(ttt.transform.position.x,ttt.transform.position.y-3.2f,ttt.transform.position.z+1);
				            Instantiate(iceblock,ops,Quaternion.Euler(new Vector3(0,Random.Range(0,360),0)));  
							tepattackval=Random.Range (charctbase.attackValueL, charctbase.attackValueH);
				            // The special deals half of a normal damage roll.
				            tep.behit(tepattackval*0.5f, gameObject, Global.CFXM_Hit_A_Red,charctbase.resist);
							// The 0.2 s wait is inside the loop, so each victim is frozen 0.2 s
							// after its own hit and later victims are reached one after another.
							yield return new WaitForSeconds(0.2f);
						    tep.freeZe(5);
							NGUITools.PlaySound(freeze[Random.Range(0,freeze.Length)]);
						  }
			  }
			  
			}
		} 
		
	}
	private void doAttack(int flag)
	{
		if(charctbase.HPValue>0)
		{
			  if(charctbase.attackObject!=null)
		      {
					CharecterBaseScript tip = (CharecterBaseScript)charctbase.attackObject.GetComponent("CharecterBaseScript");
					if(tip != null)
					{
						if(tip.HPValue>0)
						{
						 tepattackval=Random.Range (charctbase.attackValueL, charctbase.attackValueH);
						  // Flag 2 cuts damage to 30%. The call in this class passes 1, which
						  // keeps full damage.
						  if(flag==2)
						  {
							tepattackval=tepattackval*0.3f;
						  }
						  tip.behit(tepattackval, gameObject, Global.CFXM_Hit_A_Red,charctbase.resist);
						 
						 NGUITools.PlaySound(attack1[Random.Range(0,attack1.Length)]);		  
						  
						}
						else
						{
						 // A dead or component-less target is dropped. targetGameobject is cleared
						 // only when it is on a different layer from the boss.
						 if(charctbase.attackObject!=null)
						 {
							charctbase.attackObject=null;
						  }
						  
						  if(charctbase.targetGameobject!=null&&(charctbase.targetGameobject.layer!=gameObject.layer))
						  {
							charctbase.targetGameobject=null;
						  }
						  charctbase.currentStatus = CharecterStatusEnum.Idle;	
						  
						}
					}
					else
					{
						if(charctbase.attackObject!=null)
						{
							charctbase.attackObject=null;
						}
						if(charctbase.targetGameobject!=null&&(charctbase.targetGameobject.layer!=gameObject.layer))
						{
							charctbase.targetGameobject=null;
						}
							charctbase.currentStatus = CharecterStatusEnum.Idle;	
					}
		     }
		     else
		     {
		          if(charctbase.targetGameobject!=null&&(charctbase.targetGameobject.layer!=gameObject.layer))
				  {
					charctbase.targetGameobject=null;
				  }
				  charctbase.currentStatus = CharecterStatusEnum.Idle;	
		     }
		}
		else
		{
		 charctbase.currentStatus = CharecterStatusEnum.Death;	
		}
		
	}
	
	
	private void playEn2Bosssound(int flag)
	{
	// Only flag 0 plays a laght clip; other values do nothing.
	if(flag==0)
	{
	NGUITools.PlaySound(laght[Random.Range(0,laght.Length)]);
	}
	}
	
	private void en2bossdeathsound()
	{
	NGUITools.PlaySound(deathsd);
	}
	
}
