using UnityEngine;

public class RunnerEndRollingState : State<RunnerCharacterController>
{
	private static RunnerEndRollingState instance = null;
	public static RunnerEndRollingState GetInstance() { 
		if(instance == null) {
			instance = new RunnerEndRollingState();
		}
		return instance;
	}

    // Methods
    // This method is invoked when entering the state
    // "owner" is the entity the state machine manages
    public override void OnEnter(RunnerCharacterController owner) {
		owner.GetComponentInChildren<Animation>().Play("outof_roll");
    }
    public override void Process(RunnerCharacterController owner) {
		if(!owner.GetComponentInChildren<Animation>().IsPlaying("outof_roll")) {
			owner.EnterState(RunnerRunningState.GetInstance());
		}
    }

    //Events can be globally managed (in the owner class) or
    //forwarded to the state objects
    public override void Jump(RunnerCharacterController owner) {
		owner.EnterState(RunnerJumpingState.GetInstance());
    }

    public override void OnExit(RunnerCharacterController owner) {
		owner.SetUpperBodyCollisionEnabled(true);
    }
}
