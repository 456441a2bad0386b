/*
 * Drops a guide arrow onto tovec3 from a start point 5 left, 50 up and 20 back, over one second,
 * naming step2 as iTween's onComplete.
 */
using UnityEngine;
using System.Collections;


//引导教学箭头
public class Lv1_2shoushi2 : MonoBehaviour
{
	//引导教学箭头
	public Vector3 tovec3;
	public Vector3 fromvec3;

	
	void Start()
	{
		// Start reads tovec3 once, so it must already be set when Start runs.
		fromvec3 = new Vector3(tovec3.x - 5.0f, tovec3.y + 50.0f, tovec3.z - 20.0f);
		step1();
	}

	private void step1()
	{
		transform.position = fromvec3;
		iTween.MoveTo(gameObject, iTween.Hash("x", tovec3.x, "y", tovec3.y, "z", tovec3.z, "time", 1.0f, "EaseType", "easeInOutQuad", "onComplete", "step2"));
	}

	private IEnumerator step2()
	{
		yield return new WaitForSeconds(3.0f);
		step1();
	}
}
