/*
 * Sets up a boss variant. When isboss is set, it gives the character a fixed target, removes its
 * AI component and raises its attack distance to 800 three seconds later. It also spawns texiao1 3
 * units to the right when isRgiht is set and to the left otherwise, at fixed height and depth
 * offsets, and plays a death sound.
 */
using UnityEngine;
using System.Collections;

public class EN1Boss2Script : MonoBehaviour {
	private CharecterBaseScript charctbase;
	public bool isboss;
	public GameObject targetObj;
	public GameObject texiao1;
	public GameObject texiao2;
	public AudioClip deathsound;
	
	void Start ()
	{
		charctbase = GetComponent<CharecterBaseScript>();
		if (isboss)
		{
			charctbase.targetGameobject = targetObj;
			Destroy(gameObject.GetComponent<AI>());
			StartCoroutine("setdis");
		}
		else
		{
			
		}
	}
	
	IEnumerator setdis()
	{
		yield return new WaitForSeconds(3f);
		charctbase.attackDistance = 800;
	}
	
	void En1Boss2Showxiaoguo1()
	{
		if (charctbase.isRgiht)
		{
			Instantiate(texiao1, new Vector3(transform.position.x+3f, transform.position.y+2.310559f,transform.position.z+2.288044f), Quaternion.identity);
		}
		else
		{
			Instantiate(texiao1, new Vector3(transform.position.x-3f, transform.position.y+2.310559f,transform.position.z+2.288044f), Quaternion.identity);
		}
	}
	private void playdeathsound()
	{
		NGUITools.PlaySound(deathsound);
	}
}
