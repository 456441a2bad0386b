/*
 * Follows the same scheme as EN1 with five weapons from the EN2 folder. Start chooses an index
 * from level-dependent odds and mounts that prefab under wuqiContant as "Wuqi", and getdata
 * applies the matching attack bonus 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class EN2Script : MonoBehaviour {
	public Transform wuqiContant;
	public CharecterBaseScript charcter;
	private int xiabiao;
	private int suijizhi;
	public BetterList<string> wps = new BetterList<string>();
	void Start () {
		wps.Add("EN2_W0");
		wps.Add("EN2_W1");
		wps.Add("EN2_W2");
		wps.Add("EN2_W3");
		wps.Add("EN2_W4");
		suijizhi = Random.Range(0, 100);
		// suijizhi is 0–99. Below level 4, indices 0/1/2 come at 60/30/10 %; below 7, indices 0–4
		// at 30/30/15/15/10 %; below 15, 10/35/30/15/10 %; otherwise 10/10/20/25/35 %.
		if (Global.pinjunLevel < 4)
		{
			if (suijizhi < 60)
				xiabiao = 0;
			else if (suijizhi < 90)
				xiabiao = 1;
			else if (suijizhi < 100)
				xiabiao = 2;
		}
		else if (Global.pinjunLevel < 7)
		{
			if (suijizhi < 30)
				xiabiao = 0;
			else if (suijizhi < 60)
				xiabiao = 1;
			else if (suijizhi < 75)
				xiabiao = 2;
			else if (suijizhi < 90)
				xiabiao = 3;
			else if (suijizhi < 100)
				xiabiao = 4;
		}
		else if (Global.pinjunLevel < 15)
		{
			if (suijizhi < 10)
				xiabiao = 0;
			else if (suijizhi < 45)
				xiabiao = 1;
			else if (suijizhi < 75)
				xiabiao = 2;
			else if (suijizhi < 90)
				xiabiao = 3;
			else if (suijizhi < 100)
				xiabiao = 4;
		}
		else
		{
		   if (suijizhi < 10)
				xiabiao = 0;
		   else if (suijizhi < 20)
			   xiabiao = 1;
		   else if (suijizhi < 40)
			   xiabiao = 2;
		   else if (suijizhi < 65)
			   xiabiao = 3;
		   else if (suijizhi < 100)
			   xiabiao = 4;
		}
		GameObject tepge = (GameObject)GameObject.Instantiate(Resources.Load("cloth/EN2/" + wps[xiabiao]));
		tepge.name = "Wuqi";
		tepge.transform.parent = wuqiContant;
		tepge.transform.localPosition = new Vector3(0, 0, 0);
		tepge.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		StartCoroutine("getdata");
		// The child list is collected after the weapon is attached.
		charcter.allChildren = charcter.animation.gameObject.GetComponentsInChildren<Transform>(true);
	}


	IEnumerator getdata()
	{
		yield return new WaitForSeconds(0.1f);
		// Index 4 adds 3, 3 adds 2, 2 adds 1, 1 adds nothing and 0 subtracts 1 from both attack
		// bounds; bounds of 10–14 with index 4 become 13–17.
		if (xiabiao == 4)
		{
			charcter.attackValueL = charcter.attackValueL + 3;
			charcter.attackValueH = charcter.attackValueH + 3;
		}
		else if (xiabiao == 3)
		{
			charcter.attackValueL = charcter.attackValueL + 2;
			charcter.attackValueH = charcter.attackValueH + 2;
		}
		else if (xiabiao == 2)
		{
			charcter.attackValueL = charcter.attackValueL + 1;
			charcter.attackValueH = charcter.attackValueH + 1;
		}
		else if (xiabiao == 0)
		{
			charcter.attackValueL = charcter.attackValueL - 1;
			charcter.attackValueH = charcter.attackValueH - 1;
		}
	}
}
