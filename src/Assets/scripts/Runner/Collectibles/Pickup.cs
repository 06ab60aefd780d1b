/*
 * Base class for collectibles. Update can bob the object vertically, and FixedUpdate sweeps a
 * sphere along the path moved since the last physics step to detect players on the
 * "PickUpCollision" layer. On a hit it records the hit collider's root object and calls PickedUp
 * once. Subclasses add behaviour through the Child* virtuals. For pool reuse, PoolDestroy clears
 * started, so PoolStart reruns the Start setup before clearing hasBeenPickedUp and re-enabling the
 * component.
 */
using UnityEngine;

public class Pickup : MonoBehaviour 
{	
	private float deltaPositionY;
	public float positionYRange;
	public float deltaPositionSpeed;
	public float initialYPercent;
	public GameObject backPlane;
	public GameObject frontPlane;
	protected GameObject interactingPlayer;
	
	private bool moveUp;
	protected bool hasBeenPickedUp;
	
	public bool bobs;
	
	private Vector3 lastPosition;
	
	public float sphereCastRadius;
	public float sphereCastTolerance;
	
	private int layerMask;
	
	public GameObject effectPrefab;
	
	private bool started = false;
	
	void Start()
	{
		if(started)
			return;
		
		started = true;
		
		// Start somewhere in between
		moveUp = Random.Range(0f,1f) >= 0.5f;
		// Random phase within the bob range, so pickups spawned together don't move in step.
		deltaPositionY = positionYRange * Random.Range (0f,1f);
		
		lastPosition = transform.position;
		
		layerMask = 1 << LayerMask.NameToLayer ("PickUpCollision");
		
		ChildStart();
	}
	
	protected void PoolStart()
	{
		Start();
		hasBeenPickedUp = false;
		enabled = true;
	}
	
	void PoolDestroy()
	{
		started = false;
	}
	
	void Update()
	{
		if(bobs)
		{
			if(moveUp)
			{
				// The step is per frame, not per second: with range 1 and speed 1, each half-cycle
				// takes 60 frames.
				deltaPositionY += ((positionYRange / 60) * deltaPositionSpeed);
				if(deltaPositionY >= positionYRange)
				{
					moveUp = false;	
				}
			}
			else
			{
				deltaPositionY -= ((positionYRange / 60) * deltaPositionSpeed);
				if(deltaPositionY <= 0f)
				{
					moveUp = true;	
				}
			}
			
			// Y is set to the bob offset itself, not to the offset added to the spawn height.
			transform.position = new Vector3(transform.position.x, deltaPositionY, transform.position.z);	
		}
		
		ChildUpdate ();
	}
	
	void FixedUpdate()
	{
		if(!hasBeenPickedUp)
		{
			Vector3 absPosition = transform.position;
			absPosition.y = 0;
			
			// Only cast when within sphereCastTolerance of the origin in the XZ plane.
			if(absPosition.sqrMagnitude <= sphereCastTolerance*sphereCastTolerance)
			{
				Vector3 rayDirection = transform.position - lastPosition;
				float rayLength = rayDirection.magnitude;
				rayDirection.Normalize();
				
				RaycastHit sphereHit = new RaycastHit();
				// The cast starts 2 units behind along the motion and runs 2 units further. This
				// lets it still hit a collider already overlapping the current position.
				if(Physics.SphereCast(transform.position - (rayDirection*2f), sphereCastRadius, rayDirection, out sphereHit, rayLength + 2f, layerMask))
				{
					Transform testTransform = sphereHit.collider.transform;
					while(testTransform.parent != null)
					{
						testTransform = testTransform.parent;
					}
					
					hasBeenPickedUp = true;
					interactingPlayer = testTransform.gameObject;
					
					PickedUp();
				}
			}
		}		
		
		lastPosition = transform.position;
		
		ChildFixedUpdate ();
	}
	
	//Override by children
	//Returns what level the powerup is
	public virtual int GetLevel(){
		return 0;
	}
	
	protected virtual void ChildStart(){}
	
	protected virtual void ChildUpdate(){}
	
	protected virtual void ChildFixedUpdate(){}
	
	protected virtual void PickedUp(){}
	
	protected virtual void CleanUp(){}
}
