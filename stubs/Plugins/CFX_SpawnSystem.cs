// Stand-in for the Cartoon FX spawn system: pools copies of registered effect prefabs and hands them out again.
using System.Collections.Generic;
using UnityEngine;

public class CFX_SpawnSystem : MonoBehaviour
{
	public GameObject[] objectsToPreload = new GameObject[0];
	public int[] objectsToPreloadTimes = new int[0];

	static CFX_SpawnSystem instance;
	readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	void Awake() { instance = this; }

	void Start()
	{
		for (int i = 0; i < objectsToPreload.Length; i++)
			for (int n = 0; n < (i < objectsToPreloadTimes.Length ? objectsToPreloadTimes[i] : 1); n++)
				Pool(objectsToPreload[i]).Add(NewCopy(objectsToPreload[i], false));
	}

	List<GameObject> Pool(GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool)) pools[prefab] = pool = new List<GameObject>();
		pool.RemoveAll(o => o == null);
		return pool;
	}

	GameObject NewCopy(GameObject prefab, bool active)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.SetActive(active);
		go.transform.parent = transform;
		return go;
	}

	/// <summary>An inactive pooled copy of prefab, or a new copy when all are in use; active when activate is set.</summary>
	public static GameObject GetNextObject(GameObject prefab, bool activate = true)
	{
		if (instance == null)
		{
			GameObject loose = (GameObject)Instantiate(prefab);
			loose.SetActive(activate);
			return loose;
		}
		List<GameObject> pool = instance.Pool(prefab);
		GameObject go = pool.Find(o => !o.activeSelf);
		if (go == null) pool.Add(go = instance.NewCopy(prefab, false));
		go.SetActive(activate);
		return go;
	}
}
