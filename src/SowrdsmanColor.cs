/*
 * Gives a swordsman the black look for team C by assigning black meshes to seven body-part filters
 * in Start. Other teams keep their default meshes. A team change made after Start is not
 * reflected.
 */
using UnityEngine;

public class SowrdsmanColor : MonoBehaviour {
	public CharecterBaseScript chartScrpit;
	public MeshFilter headOrigin;
	public MeshFilter BodyOrigin;
	public MeshFilter LefthandOrigin;
	public MeshFilter RightHand1Origin;
	public MeshFilter RightHand2Origin;
	public MeshFilter LeftFootOrigin;
	public MeshFilter RightFootOrigin;
	public Mesh Black_head;
	public Mesh Black_Body;
	public Mesh Black_Lefthand;
	public Mesh Black_RightHand1;
	public Mesh Black_RightHand2;
	public Mesh Black_LeftFoot;
	public Mesh Black_RightFoot;
	
	void Start () {
		if (chartScrpit.thisTeam==TeamEnum.C) {
			headOrigin.mesh=Black_head;
			BodyOrigin.mesh=Black_Body;
			LefthandOrigin.mesh=Black_Lefthand;
			RightHand1Origin.mesh=Black_RightHand1;
			RightHand2Origin.mesh=Black_RightHand2;
			LeftFootOrigin.mesh=Black_LeftFoot;
			RightFootOrigin.mesh=Black_RightFoot;
		}
	}
}
