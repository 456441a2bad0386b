using UnityEngine;
using System.Collections;

public class GoOccupy : MonoBehaviour
{
	Vector3 diffc;
	Vector3 posde;
	float odistance;
	float curDistance;
	GameObject conest;
	bulidScript thebud;
	CharecterBaseScript mychart;
	string n;
	bool isOped;
	Collider[] tepbud;
	bool isContinue;
	BulidingEnum thespecal;
	void Start ()
	{
	}
	IEnumerator checkisDone(){
		yield return new WaitForSeconds(0.8f);
		if (!isOped) {
			if (mychart.isgooccupy) {
				isOped = true;
			}else{
				if (!mychart.isgooccupy) {
					todo(isContinue,thespecal);
					yield break;
				}
			}
		}else{
			if(!mychart.isgooccupy){
				if (!isContinue) {
					mychart.targetGameobject = null;
					gameObject.SendMessage("AIdone",SendMessageOptions.DontRequireReceiver);
					Destroy(this);
				}else{
					todo(isContinue,thespecal);
					yield break;
				}
			}else if(mychart.targetGameobject == null && mychart.currentStatus == CharecterStatusEnum.Idle)
			{
				if (!isContinue) {
					mychart.targetGameobject = null;
					gameObject.SendMessage("AIdone",SendMessageOptions.DontRequireReceiver);
					Destroy(this);
				}else{
					todo(isContinue,thespecal);
					yield break;
				}
			}
		}
		StartCoroutine ("checkisDone");
	}
	public void todo(bool isC,BulidingEnum specal = BulidingEnum.None,bool isveryfar = false){
		thespecal = specal;
		isOped = false;
		isContinue = isC;
		conest = null;
		StopCoroutine("checkisDone");
		mychart = GetComponent<CharecterBaseScript> ();
		if (Global.NowLevel == "1-8" || isveryfar) {
			// 1 << 13 is a layer mask that selects only colliders on layer 13.
			tepbud = Physics.OverlapSphere (transform.position, 200, 1 << 13);
		} else {
			tepbud = Physics.OverlapSphere (transform.position, 30, 1 << 13);
		}
		odistance = Mathf.Infinity;
		posde = transform.position;
		foreach (var item in tepbud) {
			thebud = item.GetComponent<bulidScript> ();
			if(specal != BulidingEnum.None)
			{
				if(thebud != null && thebud.t_buliding == specal && thebud.own != mychart.thisTeam && !thebud.isOccupying){
					diffc = item.transform.position - posde;
					curDistance = diffc.sqrMagnitude;
					if (curDistance < odistance) {
						conest = item.gameObject;
						odistance = curDistance;
					}
				}
			
			}else{

				if (thebud != null && thebud.t_buliding != BulidingEnum.Well && thebud.t_buliding != BulidingEnum.Gate && thebud.own != mychart.thisTeam && !thebud.isOccupying) {
					diffc = item.transform.position - posde;
					curDistance = diffc.sqrMagnitude;
					if (curDistance < odistance) {
						conest = item.gameObject;
						odistance = curDistance;
					}
				}
			}
		}
		// This fallback pass reuses odistance from the first pass, which is still infinity because
		// nothing matched there.
		if (specal != BulidingEnum.None && conest == null) {
			foreach (var item in tepbud) {
				thebud = item.GetComponent<bulidScript> ();

				if (thebud != null && thebud.t_buliding != BulidingEnum.Well && thebud.t_buliding != BulidingEnum.Gate && thebud.own != mychart.thisTeam && !thebud.isOccupying) {
					diffc = item.transform.position - posde;
					curDistance = diffc.sqrMagnitude;
					if (curDistance < odistance) {
						conest = item.gameObject;
						odistance = curDistance;
					}
				}
			}
		}
		// A character that is already attacking or occupying gets no new order, and the component
		// then finishes as if nothing had been found.
		if (conest!=null && mychart.currentStatus != CharecterStatusEnum.Attack && mychart.currentStatus != CharecterStatusEnum.Occupy) {
			if (!Global.iszhanting) {
				mychart.occupy(conest);
			}
			StartCoroutine("checkisDone");
		}else{
			StopCoroutine("checkisDone");
			mychart.targetGameobject = null;
			gameObject.SendMessage("AIdone",SendMessageOptions.DontRequireReceiver);
			Destroy(this);
		}
	}
}
