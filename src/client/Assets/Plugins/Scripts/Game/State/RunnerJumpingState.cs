using UnityEngine;

public class RunnerJumpingState : State<RunnerCharacterController>
{
	private static RunnerJumpingState instance = null;
	public static RunnerJumpingState GetInstance() { 
		if(instance == null) {
			instance = new RunnerJumpingState();
		}
		return instance;
	}

	// Methods
    // This method is invoked when entering the state
    // "owner" is the entity the state machine manages
    public override void OnEnter(RunnerCharacterController owner) {
		Vector3 v = Vector3.zero;
		v.x = 0f;
		v.y = owner.jumpSpeed;
		v.z = 0f;
		owner.rigidbody.velocity = v;
		owner.GetComponentInChildren<Animation>().Play("jump");
		owner.player.numJumps++;
    }
    public override void Process(RunnerCharacterController owner) {
		if(!owner.GetComponentInChildren<Animation>().IsPlaying("jump")) {
			owner.EnterState(RunnerJumpFallingState.GetInstance());
		}
    }
}
