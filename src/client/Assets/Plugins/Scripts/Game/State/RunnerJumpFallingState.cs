using UnityEngine;

public class RunnerJumpFallingState : State<RunnerCharacterController>
{
	private static RunnerJumpFallingState instance = null;
	public static RunnerJumpFallingState GetInstance() { 
		if(instance == null) {
			instance = new RunnerJumpFallingState();
		}
		return instance;
	}

    // Methods
    // This method is invoked when entering the state
    // "owner" is the entity the state machine manages
    public override void OnEnter(RunnerCharacterController owner) {
		owner.GetComponentInChildren<Animation>().Play("fall");
		owner.previousYVel = owner.rigidbody.velocity.y;
    }
    public override void Process(RunnerCharacterController owner) {
		if(owner.previousYVel < 0) {
			//going down
			if(owner.previousYVel < owner.rigidbody.velocity.y) {
				//no longer going down
				owner.EnterState(RunnerLandingState.GetInstance());
			}
		}

		owner.previousYVel = owner.rigidbody.velocity.y;
    }
}
