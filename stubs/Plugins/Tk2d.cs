// Stand-in for the tk2d plug-in (sprites, text meshes, animated sprites, sprite collections): holds values, draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public override string Describe() { return "tk2dSprite scale " + scale + " color " + color; }
}

public class tk2dAnimatedSprite : tk2dSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Color color2 = Color.white;

	/// <summary>Builds the text mesh; the stand-in has no mesh, and Describe shows text as set.</summary>
	public void Init(bool forceBuild) { }

	public override string Describe() { return "tk2dTextMesh '" + text + "'"; }
}

public class tk2dSpriteCollectionData : MonoBehaviour { }
