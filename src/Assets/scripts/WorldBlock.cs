/*
 * A segment of the runner world that finds its mount points, keeps a world-space bounds box,
 * scrolls itself each frame and spawns coins over several frames. InitializeChildren runs once and
 * turns every descendant whose name starts with mh_node into a WorldBlockChild. CalculateBounds
 * should run before Update moves the block, because Update shifts the cached centre by the shared
 * static worldVelocity and copies it back into bounds. The pool hooks add a random prop in
 * PoolStart and hand pooled children back in PoolDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One mount point on a block; RegisterTransform creates it enabled with block set to null.
/// </summary>
[Serializable]
public class WorldBlockChild
{
	public Transform mountPoint;
	public WorldBlock block;
	public bool enabled;
	public BlockChain chain;
}

public class WorldBlock : MonoBehaviour
{
	public GameWorld world;
	public List<WorldBlockChild> children;
	public Bounds bounds;
	private bool initialized;
	public GameObject propSet;
	public TileSet tileSet;
	private Hazard[] hazards;
	public float leftMostBorder = 1f;
	public float rightMostBorder = -1f;
	public float weight = 1.0f;
	
	public HazardRecoverType hazardRecovery;
	public float postHazardDistance;
	public float length;
	public float postActivateLength;
	
	public List<GameObject> coinSpawners;
	
	public float coinSpawnerYOffset;
	
	public GameObject otherSlalomPrefab;
	
	/// <summary>
	/// A running copy of the bounds centre, moved together with the transform so that bounds
	/// follows the block without re-reading its colliders.
	/// </summary>
	private Vector3 boundsCenter;
	
	/// <summary>
	/// Static, so every block scrolls at the same speed; it is a per-second value that Update
	/// scales by Time.deltaTime.
	/// </summary>
	public static Vector3 worldVelocity;
	
	// coin spawning stuff
	private int coinStartPath;
	private int coinEndPath;
	private int coinPath;
	/// <summary>
	/// A value of -1 means no coin run is active. SpawnCoins sets it to 0, and Update stores each
	/// value CoinSpawner.SpawnCoin returns until that value goes negative.
	/// </summary>
	private int coinIndex;
	private CoinSpawnManager coinManager;
	
	// Use this for initialization
	void Start()
	{
		hazards = GetComponentsInChildren<Hazard>();
	}
	
	public virtual void PoolStart()
	{
		if (propSet != null)
		{
			GameObject obj = ObjectPoolManager.CreateObject((GameObject) propSet.GetComponent<PropSet>().ChooseProp());
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
		}
	}
	
    public void InitializeChildren()
    {
        // Later calls keep the first list instead of registering the mount points twice.
        if (initialized) return;
        initialized = true;
		coinIndex = -1;

        children = new List<WorldBlockChild>(1);

        // Despite its name this is a queue, so the walk is breadth-first: root, then direct
        // children, then grandchildren. That order sets the order of the children list.
        Queue<Transform> dfsQueue = new Queue<Transform>();
        dfsQueue.Enqueue(gameObject.transform);

        while (dfsQueue.Count > 0)
        {
            Transform t = dfsQueue.Dequeue();
            for (int i = 0; i < t.GetChildCount(); ++i)
            {
                dfsQueue.Enqueue(t.GetChild(i));
            }

            RegisterTransform(t);
        }
    }
	
	public virtual void RegisterTransform(Transform t)
	{
		// Virtual so that subclasses can register other kinds of transform as well.
		if (t.name.StartsWith("mh_node"))
		{
			WorldBlockChild child = new WorldBlockChild();
			child.mountPoint = t;
			child.block = null;
			child.enabled = true;
			children.Add(child);
		}
	}
	
	void Update()
	{
		if (coinIndex >= 0)
		{
			coinIndex = coinSpawners[coinPath].GetComponent<CoinSpawner>().SpawnCoin(this, coinStartPath, coinEndPath, coinManager, coinIndex);
		}
		if (world != null)
		{
			Vector3 velocity = worldVelocity*Time.deltaTime;
			transform.position += velocity;
			boundsCenter += velocity;
			bounds.center = boundsCenter;
		}
	}
	
	public void PushChildrenOnStack(Stack<WorldBlockChild> blockStack)
	{
		foreach (WorldBlockChild child in children)
		{
			blockStack.Push(child);
		}
	}
	
	public GameObject GetFirstValidChild()
	{
		foreach (WorldBlockChild child in children)
		{
			if (child.block != null)
			{
				return child.block.gameObject;
			}
		}
		
		return null;
	}
	
	public WorldBlockChild GetFirstConnectionNode()
	{
		if (children != null && children.Count > 0)
		{
			return children[0];
		}
		else
		{
			return null;
		}
	}
	
	public bool InBounds(Bounds otherBounds)
	{
		// The axes are tested differently. On x, it only asks whether either edge reaches
		// otherBounds.min.x, ignoring otherBounds.max.x. On y and z, this block's min or max must
		// lie inside the other range. Example: y 0..10 against -5..20 passes because 0 lies
		// inside, while y -5..30 against 0..10 fails because neither edge lies inside.
		return (((bounds.min.x >= otherBounds.min.x || bounds.max.x >= otherBounds.min.x) && (bounds.min.y <= otherBounds.max.y && bounds.min.y >= otherBounds.min.y || bounds.max.y <= otherBounds.max.y && bounds.max.y >= otherBounds.min.y) && (bounds.min.z <= otherBounds.max.z && bounds.min.z >= otherBounds.min.z || bounds.max.z <= otherBounds.max.z && bounds.max.z >= otherBounds.min.z)));
	}
	
	public void CalculateBounds()
	{
		// The box starts at zero size on the pivot, so the pivot is always included; with no
		// colliders the bounds are just that point.
		bounds.center = gameObject.transform.position;
		bounds.extents = Vector3.zero;
		
		foreach (Collider col in gameObject.GetComponentsInChildren<Collider>())
		{
			bounds.Encapsulate(col.bounds);
		}
		boundsCenter = bounds.center;
	}
	
	public void SpawnCoins(int startPath, int endPath, int childPath, CoinSpawnManager csm)
	{
		if (coinSpawners.Count <= 0) return;
		
		// An out-of-range path falls back to the first spawner, so childPath 3 with 2 spawners
		// uses spawner 0.
		if (childPath >= coinSpawners.Count)
		{
			childPath = 0;
		}
		
		coinStartPath = startPath;
		coinEndPath = endPath;
		coinPath = childPath;
		coinIndex = 0;
		
		coinManager = csm;
	}
	
	public virtual void AttachDistanceMarker(string name, float percentAlong, GameObject markerPrefab)
	{
		GameObject marker;
		
		marker = ObjectPoolManager.CreateObject(markerPrefab);
		marker.transform.parent = gameObject.transform;
		
		// -2 onto -1 yOffset to get it to be clearly above the path
		Vector3 pos = new Vector3(percentAlong*length - 2, coinSpawnerYOffset-1, 0f);
		marker.transform.localPosition = pos;
		marker.transform.localRotation = Quaternion.identity;
		
		UILabel label = marker.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.text = name;
		}
	}
	
	public void PoolDestroy()
	{
		Transform childTransform;
		for (int i = 0; i < transform.GetChildCount(); ++i)
		{
			childTransform = transform.GetChild(i);
			if (childTransform.GetComponent<ManagedPoolObject>() != null)
			{
				childTransform.parent = null;
				ObjectPoolManager.ObjectDestroyed(childTransform.gameObject);
				// Re-parenting removes the child from this transform and shifts later children
				// down one index, so i steps back to avoid skipping the next one.
				--i;
			}
		}
		
		foreach (Hazard hazard in hazards)
		{
			hazard.MarkIndicatorsForDestruction();
		}
	}
	
	public void TestPropRespawn()
	{
		if (propSet == null) return;
		
		Transform childTransform;
		// Any child that already carries a Prop means nothing new is spawned.
		for (int i = 0; i < transform.GetChildCount(); ++i)
		{
			childTransform = transform.GetChild(i);
			if (childTransform.gameObject.GetComponent<Prop>())
			{
				return;
			}
		}
		
		// spawn another prop
		GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
		Transform cameraTransform = cameraObj.transform;
		// A new prop is spawned only when the block's x is less than the main camera's x.
		if (transform.position.x < cameraTransform.position.x)
		{
			GameObject obj = ObjectPoolManager.CreateObject((GameObject) propSet.GetComponent<PropSet>().ChooseProp());
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
		}
	}
}
