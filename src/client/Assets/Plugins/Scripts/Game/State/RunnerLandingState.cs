/*
 * Plays the land clip with upper-body collision off and land particles started. It returns the
 * owner to running once the clip ends, and jump or roll input cuts the landing short.
 */
using UnityEngine;

public class RunnerLandingState : State<RunnerCharacterController>
{
	private static RunnerLandingState instance = null;
	public static RunnerLandingState GetInstance() { 
		if(instance == null) {
			instance = new RunnerLandingState();
		}
		return instance;
	}

    // Methods
    // This method is invoked when entering the state
    // "owner" is the entity the state machine manages
    public override void OnEnter(RunnerCharacterController owner) {
		owner.GetComponentInChildren<Animation>().Play("land");
		// Collision stays off for the whole landing. OnExit turns it back on whether the state
		// ends through Process, Jump or Roll.
		owner.SetUpperBodyCollisionEnabled(false);
		owner.StartLandParticles();
    }
    public override void Process(RunnerCharacterController owner) {
		// Apart from Jump and Roll input, this is the way out of landing.
		if(!owner.GetComponentInChildren<Animation>().IsPlaying("land")) {
			owner.EnterState(RunnerRunningState.GetInstance());
		}
    }

    public override void OnExit(RunnerCharacterController owner) {
		owner.SetUpperBodyCollisionEnabled(true);
    }

    public override void Jump(RunnerCharacterController owner) {
		owner.EnterState(RunnerJumpingState.GetInstance());
    }

    public override void Roll(RunnerCharacterController owner) {
		owner.EnterState(RunnerStartRollingState.GetInstance());
    }

}
