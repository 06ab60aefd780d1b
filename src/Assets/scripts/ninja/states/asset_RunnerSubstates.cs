/*
 * Three singleton states for the runner's state machine. The grapple state aims the runner at a
 * click hazard's attach node and, at each hazard passed, chains to the next one after a successful
 * tap or falls otherwise, suppressing the out-of-bounds kill every physics step it is active. The
 * revive state hides every renderer and collider and spawns particles; the wake state counts down
 * briefly, then on exit puts the runner at its wake position, shows and enables everything again
 * and clears hazard tracking.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////
// <summary>
//  MomentumGrappleJump State
//  Used to do a spectacular grappling hook animation w/ a shiny grapple
// </summary>
/////////////////////////////////////////////////////////////////////////
public class MomentumGrappleJumpState : State<RunnerCharacterController>
{
	static private MomentumGrappleJumpState instance = null;

	public static MomentumGrappleJumpState GetInstance()
	{
		if(instance == null) instance = new MomentumGrappleJumpState();
		return instance;
	}

	public override void OnEnter(RunnerCharacterController owner)
	{
		//get the clickhazard in question
		ClickHazard ch = owner.clickHazardTarget.GetComponent<ClickHazard>();
		
		//get the attach node
		Vector3 anchorpoint = ch.attachNode.transform.position;
		
		//disable click hazard success
		owner.clickHazardSuccess = false;
		
		//set the new velocity for the player
		if(ch.ignoreGravity)
		{
			// With gravity ignored the runner hangs at its height; otherwise the y speed is aimed
			// to reach the attach node as the world carries it past.
			owner.rigidbody.velocity = new Vector3(0.0f,0.0f,0.0f);	
		}
		else
		{
			Vector3 v;
			v.x = 0.0f;
			v.y = owner.AimYJumpVelocity(ch.attachNode.transform.position);
			v.z = 0.0f;
			owner.rigidbody.velocity = v;
		}

		// Steers the target lane to the anchor's lateral offset; the controller's FixedUpdate
		// moves there gradually.
		owner.desiredHorizontalOffset = owner.world.GetHorizontalOffset(anchorpoint);
		
		owner.gameObject.GetComponentInChildren<Animation>().Stop();
		owner.gameObject.GetComponentInChildren<Animation>().Play(ch.animationName);

		// While a further hazard follows, strafe input is ignored so the lane stays on the chain,
		// and gravity is off if this hazard ignores it; the last hazard restores both.
		if(ch.nextClickHazard != null)
		{
			owner.ignoreStrafing = true;
			owner.gameObject.rigidbody.useGravity = !ch.ignoreGravity;
		}
		else
		{
			owner.ignoreStrafing = false;
			owner.gameObject.rigidbody.useGravity = true;
		}
	}

	public override void FixedProcess(RunnerCharacterController owner)
	{
		// Set every step, before the controller's bounds check, so swinging off the track does not
		// kill.
		owner.disableOutOfBoundsKill = true;
	}

	public override void Process(RunnerCharacterController owner)
	{
		ClickHazard ch = owner.clickHazardTarget.GetComponent<ClickHazard>();
		
		// On the last hazard, running resumes once the hazard's x is at or behind the runner.
		if(ch.nextClickHazard == null)
		{
			if(ch.transform.position.x <= owner.transform.position.x)
			{
				owner.EnterState(RunnerRunningState.GetInstance());	
			}
		}
		else
		{	
			//calculate the horizontal distance to the clickhazard
			float dist = owner.clickHazardTarget.transform.position.x - owner.transform.position.x;
			
			if(dist <= 0.0f)
			{
				//if we've successfully hit the grapple and there's an extension
				//move to the next grapple
				if(owner.clickHazardSuccess && ch.nextClickHazard != null)
				{
					// A successful tap retargets to the next hazard and re-enters this state to
					// aim at it; otherwise the runner falls.
					owner.clickHazardSuccess = false;
					owner.clickHazardTarget = ch.nextClickHazard;
					owner.EnterState(GetInstance());	
				}
				else
				{
					owner.EnterState(RunnerFallingState.GetInstance());
				}
			}
		}
	}

	public override void OnExit(RunnerCharacterController owner)
	{
		// Leaving by any path restores strafing and gravity.
		owner.ignoreStrafing = false;
		owner.gameObject.rigidbody.useGravity = true;
	}

};

/////////////////////////////////////////////////////////////////////////
// <summary>
//  Ninja Revive State
// </summary>
/////////////////////////////////////////////////////////////////////////
public class RunnerReviveState : State<RunnerCharacterController> {

	static private RunnerReviveState instance = null;

	public static RunnerReviveState GetInstance()
	{
		if(instance == null) instance = new RunnerReviveState();
		return instance;
	}

	public override void OnEnter(RunnerCharacterController owner)
	{
		// Hidden and with colliders off, the runner takes no collisions while waiting.
		foreach(Renderer ren in owner.gameObject.GetComponentsInChildren<Renderer>())
		{
			ren.enabled = false;	
		}
		
		foreach(Collider col in owner.gameObject.GetComponentsInChildren<Collider>())
		{
			col.enabled = false;	
		}
		
		Object.Instantiate(owner.reviveParticlePrefab,owner.transform.position,owner.transform.rotation);
	}
	
};

/////////////////////////////////////////////////////////////////////////
// <summary>
//  Ninja Revive Wake State
// </summary>
/////////////////////////////////////////////////////////////////////////
public class RunnerReviveWakeState : State<RunnerCharacterController> {
	
	static private RunnerReviveWakeState instance = null;
	
	public static RunnerReviveWakeState GetInstance()
	{
		if(instance == null) instance = new RunnerReviveWakeState();
		return instance;
	}
	
	public override void OnEnter(RunnerCharacterController owner)
	{
		// 0.15 seconds before handing over to the invalid state; the lane is recentred meanwhile.
		owner.reviveWakeUpTime = 0.15f;
		owner.desiredHorizontalOffset = 0.0f;
		owner.horizontalOffset	= 0.0f;
	}
	
	public override void Process(RunnerCharacterController owner)
	{
		owner.reviveWakeUpTime -= Time.deltaTime;
		
		
		if(owner.reviveWakeUpTime <= 0.0f)
		{
			owner.EnterState(RunnerInvalidState.GetInstance());	
		}
	}
	
	public override void OnExit(RunnerCharacterController owner)
	{
		// The revive itself happens on exit: the runner moves to the wake position with rotation
		// reset, renderers and colliders come back, hazard state is cleared and particles spawn
		// again.
		owner.gameObject.transform.position = owner.reviveWakePosition;
		owner.gameObject.transform.rotation = Quaternion.identity;
		
		foreach(Renderer ren in owner.gameObject.GetComponentsInChildren<Renderer>())
		{
			ren.enabled = true;	
		}
		
		foreach(Collider col in owner.gameObject.GetComponentsInChildren<Collider>())
		{
			col.enabled = true;	
		}
		
		owner.InvalidateHazard();
		
		Object.Instantiate(owner.reviveParticlePrefab,owner.transform.position,owner.transform.rotation);
	}
	
};
