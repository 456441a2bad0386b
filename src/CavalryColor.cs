/*
 * At start, swaps the head, body and left-hand meshes for black variants when the character's team
 * is C; other teams keep their meshes.
 */
using UnityEngine;

public class CavalryColor : MonoBehaviour {
	public CharecterBaseScript chartScrpit;
	public MeshFilter headOrigin;
	public MeshFilter BodyOrigin;
	public MeshFilter LefthandOrigin;
	public Mesh Black_head;
	public Mesh Black_Body;
	public Mesh Black_Lefthand;
	void Start () {
		if (chartScrpit.thisTeam == TeamEnum.C)
		{
			headOrigin.mesh = Black_head;
			BodyOrigin.mesh = Black_Body;
			LefthandOrigin.mesh = Black_Lefthand;
		}
	}
}
