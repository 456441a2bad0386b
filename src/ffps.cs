using UnityEngine;

public class ffps : MonoBehaviour 
{
	/// <summary>
	/// Seconds between display refreshes.
	/// </summary>
	float updateInterval = 0.1f;

	private float accum   = 0; // FPS accumulated over the interval
	private float frames  = 0; // Frames drawn over the interval
	private float timeleft = 0; // Left time for current interval
	
	void Start ()
	{
	}
	
	void Update ()
	{
		timeleft -= Time.deltaTime;
		// Dividing timeScale by the frame time gives per-frame fps scaled by game speed; averaging
		// these per frame rather than counting frames per second.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.00f )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			// Finds the object by name on every refresh; throws if no object named "GUI Text"
			// exists.
			GameObject.Find("GUI Text").guiText.text = format + "Sc:"+Screen.width+"d"+Screen.height;

			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
