/*
 * Swaps a hammer thrower's seven body-part meshes for their black variants when its team is C. The
 * check runs once in Start, so a later team change does not restyle the model. For any other team
 * the meshes already on the filters stay as they are.
 */
using UnityEngine;

public class HammerThrowerColor : MonoBehaviour {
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
