using System.Collections.Generic;
using StandIn;
using UnityEngine;

public static partial class Program
{
	static readonly Dictionary<CharecterEnum, GameObject> units = new Dictionary<CharecterEnum, GameObject>();

	/// <summary>A unit's prefab: CharecterBaseScript with its agent, controller, model (Animation) and gear holders.</summary>
	public static GameObject UnitPrefab(CharecterEnum kind)
	{
		if (units.TryGetValue(kind, out GameObject made) && made != null) return made;
		return units[kind] = Engine.Prefab(() =>
		{
			GameObject g = Obj(kind.ToString());
			g.AddComponent<CharacterController>();
			g.AddComponent<NavMeshAgent>();
			CharecterBaseScript c = g.AddComponent<CharecterBaseScript>();
			c.Chartcer = kind;
			c.thisTeam = (int)kind < 100 ? TeamEnum.A : TeamEnum.C;
			c.animation = Obj("model", g).AddComponent<Animation>();
			c.clothContainer = Obj("cloth", c.animation.gameObject);
			c.wuqiContainerLeft = Obj("wuqiLeft", c.animation.gameObject);
			c.HPValue = c.HPValueBase = 100;
			c.speedValue = 1;
			return g;
		});
	}
}
