/*
 * Arms an EN3 enemy with one of two weapons and drives its delayed lightning attack. showAttack
 * stores the target, damage and bao flag in fields, spawns an electricity ball beside the
 * character and starts attack. One second later, attack spawns a bolt and applies magic damage if
 * the target still exists.
 */
using UnityEngine;
using System.Collections;

public class EN3Script : MonoBehaviour {
	public Transform wuqiContant;
	public CharecterBaseScript charcter;
	private int xiabiao;
	private int suijizhi;
	private  CharecterBaseScript charc;
	private float attackval;
	private GameObject Obj;
	private bool Bao;
	private GameObject tepball;
	private GameObject bolt;
	private Vector3 baob;
	public BetterList<string> wps = new BetterList<string>();
	// Use this for initialization
	void Start () {
		wps.Add("Wuqi");
		wps.Add("EN3_W1");
		suijizhi = Random.Range(0, 100);
		// Below level 10 the index is always 0, since it is only ever set to 0. Below 15 it is 1
		// with a 30 % chance, and otherwise with a 60 % chance.
		if (Global.pinjunLevel < 10)
		{
			if (suijizhi < 60)
				xiabiao = 0;
		}
		else if (Global.pinjunLevel < 15)
		{
			if (suijizhi < 70)
				xiabiao = 0;
			else if (suijizhi < 100)
				xiabiao = 1;
		}
		else
		{
		   if (suijizhi < 40)
				xiabiao = 0;
		   else if (suijizhi < 100)
			   xiabiao = 1;
		}
		GameObject tepge = (GameObject)GameObject.Instantiate(Resources.Load("cloth/EN3/" + wps[xiabiao]));
		tepge.name = "Wuqi";
		tepge.transform.parent = wuqiContant;
		tepge.transform.localPosition = new Vector3(0, 0, 0);
		tepge.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		StartCoroutine("getdata");
		charcter.allChildren = charcter.animation.gameObject.GetComponentsInChildren<Transform>(true);
	}

	public void showAttack(CharecterBaseScript tep, float tepattackval, GameObject gamObj, bool isbao, bool isright)
	{
		charc = tep;
		attackval = tepattackval;
		  Obj = gamObj;
		  Bao = isbao;
		  tepball = (GameObject)GameObject.Instantiate(Global.CFXM_ElectricityBall);
		  tepball.transform.parent = transform;
		  // The ball sits 1.9 units to the right when isright is set and to the left otherwise,
		  // 0.08 up and 3 further in z.
		  if (isright)
		  {
			  tepball.transform.position = new Vector3(transform.position.x + 1.9f, transform.position.y + 0.08f, transform.position.z + 3f);
		  }
		  else
		  {
			  tepball.transform.position = new Vector3(transform.position.x - 1.9f, transform.position.y + 0.08f, transform.position.z + 3f);
		  }
		  StartCoroutine("attack");
	}

	IEnumerator attack()
	{
		yield return new WaitForSeconds(1f);
		baob = new Vector3(10000, 10000, 1111);
		// A destroyed or missing target compares equal to null, which leaves the fixed default
		// position in baob.
		if (charc != null)
		{
			baob = new Vector3(charc.transform.position.x, charc.transform.position.y - 3.2f, charc.transform.position.z - 0.5f);
		}
		// Bao selects the text variant of the bolt effect, and that prefab is moved to baob before
		// the object is requested.
		if(Bao == true)
		{
			Global.CFXM_ElectricityBolt_Text.transform.position = baob;
			bolt = CFX_SpawnSystem.GetNextObject(Global.CFXM_ElectricityBolt_Text, true);
		}
		else
		{
			Global.CFXM_ElectricityBolt.transform.position = baob;
			bolt = CFX_SpawnSystem.GetNextObject(Global.CFXM_ElectricityBolt, true);
		}
		// The fields are read only after the second has passed, so another showAttack call within
		// that second replaces the target and damage used here.
		if (charc != null)
		{
			bolt.transform.position = baob;
			charc.behit(attackval, gameObject, Global.CFXM2_Blood, Resist.Magic);
		}
	}
	IEnumerator getdata()
	{
		yield return new WaitForSeconds(0.1f);
		if (xiabiao == 1)
		{
			charcter.attackValueL = charcter.attackValueL + 3;
			charcter.attackValueH = charcter.attackValueH + 3;
		}
	}
}
