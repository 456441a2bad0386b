using UnityEngine;
using System.Collections;

public class GoAttack : MonoBehaviour
{
	Vector3 diffc;
	Vector3 posde;
	float odistance;
	float curDistance;
	GameObject conest;
	bulidScript thebud;
	CharecterBaseScript mychart;
	bool isAttacked;
	public bool isLoop;
	CharecterBaseScript[] findcharcter;
	void Start ()
	{
	}
	public void todo(bool lp){
		conest = null;
		isLoop = lp;
		mychart = GetComponent<CharecterBaseScript> ();
		if (mychart != null && mychart.targetGameobject == null && mychart.currentStatus != CharecterStatusEnum.Occupy) {
			odistance = Mathf.Infinity;
			posde = transform.position;
			foreach (var item in Global.myteam) {
				if (item!=null && item.thisTeam == TeamEnum.A && item.HPValue>0) {
					diffc = item.transform.position - posde;
					// Squared distance is enough for comparing and avoids a square root; odistance
					// starts at infinity, so the first finite distance replaces it.
					curDistance = diffc.sqrMagnitude;
					if (curDistance < odistance) {
						conest = item.gameObject;
						odistance = curDistance;
					}
				}
			}
			if (conest!=null) {
				// While Global.iszhanting is set, no attack order is issued, but polling still
				// starts.
				if (!Global.iszhanting) {
					mychart.attack(conest);
				}
				StartCoroutine("CheckAttack");
			}else{
				gameObject.SendMessage("AIdone",SendMessageOptions.DontRequireReceiver);
				Destroy(this);
			}
		}else{
			StopCoroutine("CheckAttack");
			StartCoroutine("CheckAttack");
		}
	}
	IEnumerator latodo(bool isLoop){
		yield return new WaitForSeconds(1);
		todo (isLoop);
	}
	IEnumerator CheckAttack(){
		yield return new WaitForSeconds(1);
		// Non-boss characters that have gone idle drop their target here, which then ends or
		// repeats the search below.
		if (mychart.targetGameobject!=null &&  mychart.currentStatus == CharecterStatusEnum.Idle && mychart.Chartcer != CharecterEnum.EN1Boss && mychart.Chartcer != CharecterEnum.EN2Boss) {
			mychart.targetGameobject = null;
		}
		if (mychart.targetGameobject == null) {
			if (!isLoop) {
				gameObject.SendMessage("AIdone",SendMessageOptions.DontRequireReceiver);
				Destroy(this);
			}else{
				todo(isLoop);
			}
		}else{
			StartCoroutine("CheckAttack");
		}
	}
}
