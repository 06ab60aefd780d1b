/*
 * Base component for timed player effects. Start records the frame, lets the subclass set up
 * through ChildStart (where duration is set) and tells the PowerUpSpawnManager on the World-tagged
 * object that a power-up is active. Update counts duration down and then runs ChildUpdate, and
 * OnDestroy reports deactivation.
 */
using UnityEngine;

public class Powerup: MonoBehaviour
{
	public int startFrame = 0;
	public int durationFrames = 0;
	public float duration;

	protected PowerUpSpawnManager pupSpawnMgr;

	
	// Use this for initialization
	void Start()
	{
		startFrame = Time.frameCount;
		ChildStart();
		
		GameObject world = GameObject.FindGameObjectWithTag("World");
		if (null != world)
		{
			pupSpawnMgr = world.GetComponent<PowerUpSpawnManager>();
			if (null != pupSpawnMgr)
			{
				pupSpawnMgr.PowerupActivated();
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		duration -= Time.deltaTime;
		if (duration <= 0)
		{
			// Runs on every frame while duration stays at or below zero, so CleanUp overrides are
			// called again until the component is destroyed.
			CleanUp();
		}
		
		ChildUpdate();
	}
	
	void OnDestroy()
	{
		if (null != pupSpawnMgr)
		{
			pupSpawnMgr.PowerupDeActivated();
		}
	}
	
	protected virtual void ChildStart()
	{
	}
	
	protected virtual void ChildUpdate()
	{
	}
	
	protected virtual void CleanUp()
	{
	}
	
	public virtual void InstantCleanUp()
	{
	}
	
}
