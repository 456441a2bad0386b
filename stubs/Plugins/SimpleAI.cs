// Stand-in for the SimpleAI path-finding plug-in: the types that src's fields and interfaces name.
using UnityEngine;

namespace SimpleAI.Planning
{
	/// <summary>A node of a planned path.</summary>
	public class Node { }
}

public class PathGridComponent : MonoBehaviour { }

public class PathAgentComponent : MonoBehaviour { }
