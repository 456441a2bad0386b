using UnityEngine;

/// <summary>
/// The world map's controller: it holds the map hero Avery; isjiaocheng is set while the upgrade tutorial runs.
/// </summary>
public class controlScript : MonoBehaviour {
	public CharecterBaseScript Avery;
	public bool isjiaocheng;
}
