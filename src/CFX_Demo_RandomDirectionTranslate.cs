using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;
	private Vector3 dir;
	
	void Start()
	{
		// Calculate a normalized random direction vector
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		
		// Scale it according to set axis
		dir.Scale(axis);
		
		// Add the base direction
		dir += baseDir;
	}
	
	/// <summary>
	/// Translate uses local space, so both dir and gravity follow the object's own rotation.
	/// </summary>
	void Update()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		if(gravity)
		{
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
