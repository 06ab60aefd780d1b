using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the objects the game spawns over and over (blocks, coins, pick-ups, particles, indicators)
/// instead of destroying them. CreateObject hands out a pooled instance of a prefab, or a new one,
/// and sends it "PoolStart"; ObjectDestroyed sends "PoolDestroy" and puts it back in its pool.
/// </summary>
public class ObjectPoolManager : MonoBehaviour
{
	// Inactive instances waiting to be used again, by the prefab they were made from
	private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
	
	public static GameObject CreateObject(GameObject prefab)
	{
		GameObject obj = null;
		
		List<GameObject> pool;
		if (pools.TryGetValue(prefab, out pool))
		{
			// Skip instances that were destroyed while in the pool (e.g. by a scene change)
			while (obj == null && pool.Count > 0)
			{
				obj = pool[pool.Count - 1];
				pool.RemoveAt(pool.Count - 1);
			}
		}
		
		if (obj == null)
		{
			obj = (GameObject)Instantiate(prefab);
			
			ManagedPoolObject mpo = obj.GetComponent<ManagedPoolObject>();
			if (mpo == null)
			{
				mpo = obj.AddComponent<ManagedPoolObject>();
			}
			mpo.prefab = prefab;
		}
		
		obj.SetActiveRecursively(true);
		obj.BroadcastMessage("PoolStart", SendMessageOptions.DontRequireReceiver);
		
		return obj;
	}
	
	public static void ObjectDestroyed(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		
		ManagedPoolObject mpo = obj.GetComponent<ManagedPoolObject>();
		if (mpo == null || mpo.prefab == null)
		{
			// Not one of ours
			Destroy(obj);
			return;
		}
		
		List<GameObject> pool;
		if (!pools.TryGetValue(mpo.prefab, out pool))
		{
			pool = new List<GameObject>();
			pools.Add(mpo.prefab, pool);
		}
		
		if (pool.Contains(obj))
		{
			// Already back in the pool
			return;
		}
		
		obj.BroadcastMessage("PoolDestroy", SendMessageOptions.DontRequireReceiver);
		obj.transform.parent = null;
		obj.SetActiveRecursively(false);
		
		pool.Add(obj);
	}
}
