// Replacement for the third-party object pool the scripts use: prefab copies kept inactive, spawned and recycled.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
	static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, List<GameObject>> spawned = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

	public static void CreatePool(this GameObject prefab)
	{
		CreatePool(prefab, 0);
	}

	public static void CreatePool(this GameObject prefab, int initialPoolSize)
	{
		if (pooled.ContainsKey(prefab))
			return;
		pooled[prefab] = new List<GameObject>();
		spawned[prefab] = new List<GameObject>();
		for (int i = 0; i < initialPoolSize; i++) {
			GameObject obj = Copy(prefab);
			obj.SetActive(false);
			pooled[prefab].Add(obj);
		}
	}

	static GameObject Copy(GameObject prefab)
	{
		GameObject obj = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		prefabs[obj] = prefab;
		return obj;
	}

	public static GameObject Spawn(this GameObject prefab, Vector3 position)
	{
		CreatePool(prefab);
		List<GameObject> pool = pooled[prefab];
		pool.RemoveAll(obj => obj == null);
		GameObject spawn = pool.Count > 0 ? pool[pool.Count - 1] : Copy(prefab);
		pool.Remove(spawn);
		spawn.transform.position = position;
		spawn.SetActive(true);
		spawned[prefab].Add(spawn);
		return spawn;
	}

	public static void Recycle(this Component obj)
	{
		GameObject go = obj.gameObject, prefab;
		if (!prefabs.TryGetValue(go, out prefab)) {
			Object.Destroy(go);
			return;
		}
		spawned[prefab].Remove(go);
		go.SetActive(false);
		pooled[prefab].Add(go);
	}

	public static List<GameObject> GetSpawned(this GameObject prefab)
	{
		List<GameObject> list = spawned.ContainsKey(prefab) ? spawned[prefab] : new List<GameObject>();
		list.RemoveAll(obj => obj == null);
		return new List<GameObject>(list);
	}
}
