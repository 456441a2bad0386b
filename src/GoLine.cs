using UnityEngine;

public class GoLine : MonoBehaviour {
	
	public Bezier myBezier;
	
	bool isgo = false;
	Vector3 startVec3;
	GameObject go;
	LineRenderer lineRenderer;
	goScript gosc;
	float h;
	
	void Awake()
	{
		isgo =false;
		lineRenderer = this.GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount(100);
	}
	public void todo(Vector3 st,GameObject goObj)
	{
		if (goObj!= null){
			isgo = true;
			startVec3 = st;
			go = goObj;
			gosc = go.GetComponent<goScript>();
			Vector3 controlPoint = getV1(startVec3,go.transform.position);
			myBezier = new Bezier(startVec3, controlPoint, new Vector3(0,0,0), go.transform.position);
			// Samples t = 0.01 to 1.00 into vertices 0 to 99, so t = 0 is never written.
			for (int i =1;i<=100;i++)
			{
				Vector3 tempVec3 = myBezier.GetPointAtTime(i*0.01F);
				lineRenderer.SetPosition(i-1, tempVec3);
			}
			if (gosc.type == PikedType.Attack)
				lineRenderer.SetColors(Global.red,Global.red);
			else if (gosc.type == PikedType.Stop || gosc.type == PikedType.None)
				lineRenderer.SetColors(Global.gray,Global.gray);
			else if (gosc.type == PikedType.Occupy)
				lineRenderer.SetColors(Global.yellow,Global.yellow);
			else
				lineRenderer.SetColors(Global.green,Global.green);
		}
	}
	Vector3 getV1(Vector3 st ,Vector3 ed)
	{
		
		// Height grows with squared distance: 10 units apart gives 100 * 0.05 = 5, clamped up to
		// 10; 30 apart gives 45, clamped down to 30.
		h = (ed-st).sqrMagnitude;
		h = h*0.05f;
		h = Mathf.Clamp(h,10f,30f);
		Vector3 temp = new Vector3(0,h,0);
		return temp;
	}
	
	
	void LateUpdate()
	{
		
		if (isgo){
			if (go != null &&!gosc.isclose)
			{
				
				Vector3 controlPoint = getV1(startVec3,go.transform.position);
				myBezier = new Bezier(startVec3, controlPoint, new Vector3(0,0,0), go.transform.position);
				for (int i =1;i<=100;i++)
				{
					Vector3 tempVec3 = myBezier.GetPointAtTime(i*0.01F);
					lineRenderer.SetPosition(i-1, tempVec3);
				}
				if (gosc.type == PikedType.Attack)
					lineRenderer.SetColors(Global.red,Global.red);
				else if (gosc.type == PikedType.Stop || gosc.type == PikedType.None)
					lineRenderer.SetColors(Global.gray,Global.gray);
				else if (gosc.type == PikedType.Occupy)
					lineRenderer.SetColors(Global.yellow,Global.yellow);
				else
					lineRenderer.SetColors(Global.green,Global.green);
			}
			else
			{
				Destroy(this.gameObject);
			}
		}
	}
}
