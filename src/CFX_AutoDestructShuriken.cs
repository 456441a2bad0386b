/*
 * Polls every half second whether the particle system, children included, is still alive; once it
 * is not, it deactivates or destroys the object, and it restarts polling on each enable.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{	
	public bool OnlyDeactivate;
	
	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive ()
	{	
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			if(!particleSystem.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(gameObject);
				break;
			}
		}
	}
}
