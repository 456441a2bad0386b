using UnityEngine;
using System.Collections;

public class GoRallyPoint : MonoBehaviour {
		
	Vector3 diffc;
	Vector3 posde;
	
	float odistance = 0;
	float curDistance = 0;
		
	BoxCollider conest = null;
	bulidScript thebud;
	
	CharecterBaseScript mychart;
	void Start () {
			
	}
		
	bool isIn = false;
	
	Vector3 min;
	Vector3 max;
	Vector3 gotoPostion;
		
	public void todo(int No=0){
		isIn = false;
		conest = null;
		
		mychart = this.GetComponent<CharecterBaseScript>();
		posde = this.transform.position;
		if(mychart!=null &&mychart.targetGameobject==null &&mychart.currentStatus!=CharecterStatusEnum.Occupy &&!mychart.isgooccupy){
			
			foreach (BoxCollider item in Global.RallyPoint){
				min = item.bounds.min;
				max = item.bounds.max;
				
				// Each pass overwrites isIn, so it ends as the x/z test against the last box; an
				// empty list leaves it false.
				if( posde.x > min.x && posde.z > min.z && posde.x < max.x && posde.z < max.z ){
					isIn = true;
				}else{
					isIn = false;
				}
			}
			if(isIn){
				gameObject.SendMessage("AIdone", SendMessageOptions.RequireReceiver);
				Destroy ( this );
			}else{
				if(No == 0){
					odistance = Mathf.Infinity;
					foreach (BoxCollider item in Global.RallyPoint){
					
						diffc = item.transform.position - posde;
				        curDistance = diffc.sqrMagnitude;
						if(curDistance < odistance){
					        conest = item;
					        odistance = curDistance;
						}
					}
				}
				else{
					if(Global.RallyPoint.Count > 0){
						// A non-zero No picks a box by position, counting from 1.
						conest = Global.RallyPoint[No-1];
					}
				}
				
				if(conest!=null){
					min = conest.bounds.min;
					max = conest.bounds.max;
					
					// Lanes by attackDistance: with min.x 0 and max.x 9, up to 3 lands in x
					// 0–2.97, up to 5 in 2.97–5.94, else 5.94–9; z spans the box, and y is never
					// set.
					if(mychart.attackDistance<=3){
					  	gotoPostion.x = Random.Range( min.x , min.x + (max.x-min.x)*0.33f  );
					  	gotoPostion.z = Random.Range( min.z , max.z );
					}else if( mychart.attackDistance <= 5  ){
				    	
						gotoPostion.x = Random.Range( min.x + (max.x-min.x)*0.33f , min.x + (max.x-min.x)*0.66f  );
						gotoPostion.z = Random.Range( min.z , max.z );
					}else{
						 gotoPostion.x = Random.Range( min.x + (max.x-min.x)*0.66f , max.x );
						 gotoPostion.z = Random.Range( min.z , max.z );
					}
					if( mychart.runto( gotoPostion , 0 , false) == true ){
						mai = mychart.GetComponent<AI>();
						mai.originVc3 = gotoPostion;
						StartCoroutine( "checkisDone" );
					}
					else{
						mychart.isrun = false;
						StopCoroutine( "checkisDone" );
						gameObject.SendMessage("AIdone", SendMessageOptions.RequireReceiver);
						Destroy ( this );
					}
				}else{
					StopCoroutine( "checkisDone" );
					gameObject.SendMessage("AIdone", SendMessageOptions.RequireReceiver);
					Destroy ( this );
				}
			}
			
		}else{
			StopCoroutine( "checkisDone" );
			gameObject.SendMessage("AIdone", SendMessageOptions.RequireReceiver);
			Destroy ( this );
		}
	}
	
	AI mai;
	
	BoxCollider nowColl;
	/// <summary>
	/// Polls every 0.5 seconds by restarting itself by name, until the position is strictly inside
	/// min and max.
	/// </summary>
	IEnumerator checkisDone(){
		yield return new WaitForSeconds( 0.5f  ); 
		
		posde = this.transform.position;
		if( posde.x > min.x && posde.z > min.z && posde.x < max.x && posde.z < max.z ){
			StopCoroutine( "checkisDone" );
			gameObject.SendMessage("AIdone", SendMessageOptions.RequireReceiver);
			Destroy ( this );
		}else{
			StartCoroutine( "checkisDone" );
		}
	    
		
	}
}
