/*
 * Loops a guide arrow with iTween. step1 snaps the arrow back to where it started and eases it to
 * frompostion in 0.5s. Its onComplete calls step2, which eases the arrow to topostopn in 1s and
 * then calls step1 again.
 */
using UnityEngine;

//引导教学箭头
public class Lv1_2shoushi1 : MonoBehaviour
{
	
	private Vector3 origin;
	public Vector3 frompostion;
	private Vector3 topostopn;

	
	void Start()
	{
		origin = transform.position;
		
		// Start overwrites this public field, so any value set in the Inspector is replaced.
		frompostion = new Vector3(54.91344f,2.754761f,42.68484f);
		topostopn = new Vector3(59.46839f,1.823865f,34.91196f);
		step1();
	}

	private void step1()
	{
		transform.position = origin;
		iTween.MoveTo(gameObject, iTween.Hash("x",frompostion.x, "y",frompostion.y, "z",frompostion.z, "time",0.5f, "EaseType","easeInOutQuad","onComplete","step2"));
	}

	private void step2()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x",topostopn.x, "y",topostopn.y, "z",topostopn.z, "time",1.0f, "EaseType","easeInOutQuad","onComplete","step1"));
	}
	
}
