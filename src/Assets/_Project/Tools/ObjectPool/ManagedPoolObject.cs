using UnityEngine;

/// <summary>
/// Marks an object that ObjectPoolManager made, and remembers the prefab it was made from
/// so that ObjectDestroyed puts it back in the right pool.
/// </summary>
public class ManagedPoolObject : MonoBehaviour
{
	public GameObject prefab;
}
