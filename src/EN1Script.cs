/*
 * Equips an EN1 enemy with a random weapon. Start rolls a number, picks an index from
 * level-dependent odds, loads that prefab from the EN1 resource folder and mounts it under
 * wuqiContant as "Wuqi". The getdata coroutine then shifts the character's attack bounds by the
 * weapon's bonus 0.1 s later, so the index chosen in Start is state that getdata reads.
 */
using UnityEngine;
using System.Collections;

public class EN1Script : MonoBehaviour {
	public Transform wuqiContant;
	public CharecterBaseScript charcter;
	private int xiabiao;
	private int suijizhi;
	public BetterList<string> wps = new BetterList<string>();
	void Start () {
		wps.Add("EN1_W0");
		wps.Add("EN1_W4");
		wps.Add("Wuqi");
		wps.Add("EN1_W1");
		wps.Add("EN1_W2");
		wps.Add("EN1_W3");
		  // Random.Range with ints excludes the upper bound, so suijizhi is 0–99 and each gap
		  // between thresholds is a percentage.
		  suijizhi = Random.Range(0, 100);
		  // Odds by level: below 4, indices 0/1/2 at 60/30/10 %; below 7, indices 0–5 at
		  // 30/30/15/10/10/5 %; below 15, 10/20/20/20/20/10 %; otherwise 10/10/20/10/20/30 %.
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
			  else if (suijizhi < 85)
				  xiabiao = 3;
			  else if (suijizhi < 95)
				  xiabiao = 4;
			  else if (suijizhi < 100)
				  xiabiao = 5;
		  }
		  else if (Global.pinjunLevel < 15)
		  {
			  if (suijizhi < 10)
				  xiabiao = 0;
			  else if (suijizhi < 30)
				  xiabiao = 1;
			  else if (suijizhi < 50)
				  xiabiao = 2;
			  else if (suijizhi < 70)
				  xiabiao = 3;
			  else if (suijizhi < 90)
				  xiabiao = 4;
			  else if (suijizhi < 100)
				  xiabiao = 5;
		  }
		  else
		  {
			  if (suijizhi < 10)
				  xiabiao = 0;
			  else if (suijizhi < 20)
				  xiabiao = 1;
			  else if (suijizhi < 40)
				  xiabiao = 2;
			  else if (suijizhi < 50)
				  xiabiao = 3;
			  else if (suijizhi < 70)
				  xiabiao = 4;
			  else if (suijizhi < 100)
				  xiabiao = 5;
		  }
		  GameObject tepge = (GameObject)GameObject.Instantiate(Resources.Load("cloth/EN1/" + wps[xiabiao]));
		  tepge.name = "Wuqi";
		  tepge.transform.parent = wuqiContant;
		  tepge.transform.localPosition = new Vector3(0, 0, 0);
		  tepge.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		  StartCoroutine("getdata");
		  charcter.allChildren = charcter.animation.gameObject.GetComponentsInChildren<Transform>(true);
	 }

	 IEnumerator getdata()
	 {
		 yield return new WaitForSeconds(0.1f);
		 // Bonus by index: 5 adds 4, 4 adds 3, 3 adds 2, 2 adds 1, 1 leaves the values unchanged,
		 // and 0 subtracts 1. The low and high bounds always move together, so bounds of 10–14
		 // with index 5 become 14–18.
		 if (xiabiao == 5)
		 {
			 charcter.attackValueL = charcter.attackValueL + 4;
			 charcter.attackValueH = charcter.attackValueH + 4;
		 }
		 else if (xiabiao == 4)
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
