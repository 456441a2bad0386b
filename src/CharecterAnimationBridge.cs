/*
 * Relays animation events from a character's model to its parent's CharecterBaseScript, to
 * EN4Attack or EN6Script, or up the hierarchy to boss handlers through SendMessageUpwards. Start
 * finds the parent character, the CameraScript used for sounds and the type-specific attack
 * script, and it must run before any event arrives. DoCryFind picks an attack target itself.
 */
using UnityEngine;
using System.Collections;

// 动画关键桢和脚本连接
public class CharecterAnimationBridge : MonoBehaviour {
	public CharecterBaseScript chac;
	
	GameObject man;
	CameraScript cams;
	
	
	
	
	EN4Attack en4;
	
	EN6Script en6Scrpit;
	
	
	public AudioClip[] En1bossSound;
	
	
	// Use this for initialization
	void Start () {
		man = GameObject.Find("Camera1");
		
		// Replaces any value set in the Inspector with the component on the immediate parent, or
		// with null if the parent has none.
		chac = (CharecterBaseScript)transform.parent.gameObject.GetComponent("CharecterBaseScript");
	
		if(man!=null){
			cams =	(CameraScript)man.transform.parent.GetComponent<CameraScript>();
		}
		// Only EN4 and EN6 characters get these lookups, so doEN4Attack and En6Attack are meant
		// for those characters alone.
		if(chac!=null && chac.Chartcer == CharecterEnum.EN4){
			en4 = (EN4Attack)chac.gameObject.GetComponent<EN4Attack>();
		}else if(chac!=null && chac.Chartcer == CharecterEnum.EN6){
			en6Scrpit = (EN6Script)chac.gameObject.GetComponent<EN6Script>();	
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void findtarget(  AnimationEvent ee ){
		if(chac != null){
			
			// An empty string parameter uses the character's own search; the four named values
			// notify the matching boss handler up the hierarchy, and any other value does nothing.
			if( ee.stringParameter ==  string.Empty ){
				chac.findtarget();
			}else if(  ee.stringParameter == "EN1Boss"  ){
				SendMessageUpwards("En1BossFind");
			}
			else if(  ee.stringParameter == "EN2Boss"  ){
				SendMessageUpwards("En2BossFind");
			}
			else if(  ee.stringParameter == "EN3Boss"  ){
				SendMessageUpwards("En3BossFind");
			}
			else if(  ee.stringParameter == "En7"  ){
				SendMessageUpwards("En7Find");
			}
		}
	}
	
	void doAttack(){
		chac.doAttack();
	}
	
	void doEN3Attack(){
		chac.doEN3Attack();
	}
	
	void doEN4Attack( int flag ){
		en4.todoEN4Attack(flag);
	}
	// doDeath
	void doDeath(){
		chac.doDeath();
	}
	
	
	
	void openmouth(  ){
		StartCoroutine( chac.openmouth() );
		
	}
	
	void openmouthstill(  ){
		if(chac.mouth != null){
		    chac.mouth.SetActive( true );
		} 
		
	}
	
	void openmouthClose(){
		if(chac.mouth != null){
			chac.mouth.SetActive( false );
		}
	}
	
	void zhayan( float ztime ){
		if(chac.eye != null){
			// Starting by name passes ztime as the coroutine's single argument, so the eye hides
			// for ztime seconds and then shows again.
			StartCoroutine( "dozhayan" , ztime );
		} 
	}
	
	IEnumerator dozhayan( float ztime  ){
		chac.eye.SetActive( false );
		yield return new WaitForSeconds(  ztime   ); 
		chac.eye.SetActive( true );
	}
	
	
	
	
	IEnumerator waitting( int time ){
		if(chac != null){
			chac.HammerIsWaitting = true;
			yield return new WaitForSeconds(  time   ); 
			chac.HammerIsWaitting = false;
		}
	}
	
	
	

	
	void doHammerGetBR(){
		chac.doHammerGet();
	}
	
	void doHammerThrowerAttackBR(){
		chac.doHammerThrowerAttack();
	}
	
	void doAaronAttackBR(){
		if(chac!=null){
		   StartCoroutine(	chac.doAaronAttack() );
		}
	}
	
	void doAaronFindBR(){
		chac.doAaronFind();
	}
	
	void   doAaronAttack2BR(){
		chac.doAaronAttack2();
	}
	
	void  HammerThrowerAttak1Sound(){
		NGUITools.PlaySound( cams.HMsSound[0] , 3.0f , 1.0f );
	}
	
	void  HammerThrowerAttak2Sound(){
		cams.playHMsSd();
	}
	
	
	void En1BossAttack(  AnimationEvent ee  ){
		SendMessageUpwards("DoEn1BossAttack" ,  ee.intParameter );
	}
	
	void En2BossIdle(){ 
		chac.currentStatus = CharecterStatusEnum.Idle;
		
		// isRgiht picks the right-facing Idle clip or the left-facing IdleL clip.
		if(chac.isRgiht) { 
	       chac.animation.Stop () ;
		   chac.animation.CrossFade ("Idle") ;
		   
		}else{
			chac .animation.Stop () ;
		   chac.animation.CrossFade ("IdleL") ;
		}
	}
	
	void En1BossIdle(){ 
		chac.currentStatus = CharecterStatusEnum.Idle;
		
		if(chac.isRgiht) { 
			
		}else{
			
		}
	}
	
	void  EN2BosSound( int flag ){
		SendMessageUpwards( "playEn2Bosssound"  ,flag    );
	}
	
	
	
	void  En2BossAttack( int flg ){
		SendMessageUpwards( "DoEn2BossAttack"  ,flg    );
		
	}
	
	void  En3BossAttack( int flg ){
		SendMessageUpwards( "DoEn3BossAttack"  ,flg    );
		
	}
	
	
	void PlayEn1bossSound( int flg ){
		// Flag 3: Random.Range with ints gives 0 to 9, so 8 plays clip 3 and 6 plays clip 4, each
		// 1 time in 10; other rolls play nothing.
		if(flg == 3){
			int nn = Random.Range( 0 , 10   );
			if(nn == 8){
				NGUITools.PlaySound(  En1bossSound[3]  );
			}else if(nn == 6){
				NGUITools.PlaySound(  En1bossSound[4]  );
			}
		}else if(flg == 888){
			
			// 888 and 889 are not clip indexes; they hide and show the eye.
			chac.eye.SetActive(false);
			
		}else if(flg == 889){
			
			chac.eye.SetActive(true);
			
		}
		else if(flg == 5 || flg == 6){
			// Clips 5 and 6 play at volume 3; any other flag is used directly as an index, so
			// En1bossSound needs at least flg+1 entries.
			NGUITools.PlaySound(  En1bossSound[flg] , 3.0f   );
			
			
		}
		
		else{
		    NGUITools.PlaySound(  En1bossSound[flg]  );
		}
	}
	
	void DoEn1Boss(int flag){
		if(  flag == 0  ){
			SendMessageUpwards( "En1Boss2Showxiaoguo1"  );
		}
	}
	
	void  En7Death(int flag){
		
		SendMessageUpwards( "DoEn7Death"  ,flag  );
	}
	
	
	void En6Attack( int issd  ){
		if(chac!=null){
		en6Scrpit.doAttackEn6( issd );
		}
	}
	
	void DoCryAttack(){
	   if(chac!=null){
		   chac.animation.Play("Attack2");
	   }
		
	}
	
	
	void DoCryFind(){
		if(Global.iszhanting	){
			return;
		}
		if(chac!=null && chac.HPValue > 0)
		{ 
			// The search sphere is centred StandHigh below this object, has radius attackDistance
			// and is limited to FindLayer.
			chac.tepfind = new Vector3( transform.position.x , transform.position.y - chac.StandHigh , transform.position.z   );
			
			chac.anyenemy1 = Physics.OverlapSphere(chac.tepfind, chac.attackDistance, chac.FindLayer);
			chac.attackObject = null;
			
			// A target on another layer whose HP has dropped to 0 or below is cleared, so that a
			// new one can be picked.
			if(chac.targetGameobject!=null &&  chac.targetGameobject.layer != gameObject.layer){
				CharecterBaseScript deee  = (CharecterBaseScript)chac.targetGameobject.GetComponent<CharecterBaseScript>();
             	if(deee != null){
					if(deee.HPValue>0 ){
						
					}else{
						chac.targetGameobject = null;
						
					}
				}
			}
			
			
					
			
			// With no target, the first hit becomes both target and attack object; a target on
			// this object's layer is kept while the first hit is attacked; otherwise the target is
			// attacked if it is among the hits, else the first hit.
			if(chac.anyenemy1.Length >0){
				if(chac.targetGameobject == null){
					chac.attackObject = 	chac.anyenemy1[0].gameObject;
					chac.targetGameobject = chac.attackObject;
				}else{
					if(chac.targetGameobject.layer == gameObject.layer){
					    chac.attackObject = 	chac.anyenemy1[0].gameObject;
					}else{
						foreach ( Collider coi in chac.anyenemy1) 
						{
							//被罩住列表的这个
							if(coi.gameObject.GetInstanceID() == (chac.targetGameobject.GetInstanceID() )   ){
								chac.attackObject = chac.targetGameobject;
								break;
							}
						}
						if(chac.attackObject == null){
							chac.attackObject = 	chac.anyenemy1[0].gameObject;
						}
							
						
					}
				}
				if(chac.attackObject!=null){
				}else{
					chac.currentStatus = CharecterStatusEnum.Idle;
				}
				
				
			}else{
				
				 chac.currentStatus = CharecterStatusEnum.Idle;
				
			}
		}
		 
	}
	
	
	
}
