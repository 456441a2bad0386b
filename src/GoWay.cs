/*
 * Draws a polyline through the given points: drawLine sets the LineRenderer's vertex count to the
 * array length and copies each point in order.
 */
using UnityEngine;

public class GoWay : MonoBehaviour {

	LineRenderer lineRenderer;
	bool isgo = false;
	Vector3[] postion;
	int length;
	void Awake()
	{
		isgo = false;
		lineRenderer = this.GetComponent<LineRenderer>();
	}
	public void drawLine(Vector3[] pos,bool isenmy)
	{
		isgo = true;
		postion = pos;
		length = postion.Length;
		lineRenderer.SetVertexCount(length);
		for (int i=0;i<length;i++)
		{
			lineRenderer.SetPosition(i,postion[i]);
		}
		
	}
	
}
