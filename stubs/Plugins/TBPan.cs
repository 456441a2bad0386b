// Stand-in for FingerGestures' TBPan: a one-finger drag pans the object on the ground plane; it glides toward idealPos.
using UnityEngine;

public class TBPan : MonoBehaviour
{
	/// <summary>World units moved per screen pixel dragged.</summary>
	public float sensitivity = 1f;
	/// <summary>How fast the object closes in on idealPos (fraction per second, times deltaTime).</summary>
	public float smoothSpeed = 10f;
	public Vector3 idealPos;

	// Taken at Start, once the scene has placed the object.
	void Start() { idealPos = transform.position; }

	void Update()
	{
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			Vector2 d = Input.GetTouch(0).deltaPosition;
			idealPos -= new Vector3(d.x, 0f, d.y) * sensitivity;
		}
		transform.position = Vector3.Lerp(transform.position, idealPos, Mathf.Clamp01(smoothSpeed * Time.deltaTime));
	}
}
