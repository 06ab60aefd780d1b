using UnityEngine;

public class RunnerRunningState : State<RunnerCharacterController>
{
	private static RunnerRunningState instance = null;
	public static RunnerRunningState GetInstance() { 
		if(instance == null) {
			instance = new RunnerRunningState();
		}
		return instance;
	}

    // Methods
    // This method is invoked when entering the state
    // "owner" is the entity the state machine manages
    public override void OnEnter(RunnerCharacterController owner) {
		owner.GetComponentInChildren<Animation>().Play("run");
		owner.StartRunParticles();
    }
    public override void Process(RunnerCharacterController owner) {
		if(owner.CheckForFall()) {
			owner.EnterState(RunnerFallingState.GetInstance());
		}
    }

    // This method is invoked when exiting the state
    public override void OnExit(RunnerCharacterController owner) {
		owner.StopRunParticles();
    }

    public override void Jump(RunnerCharacterController owner) {
		if(!owner.CheckForFall()) {
			owner.EnterState(RunnerJumpingState.GetInstance());
		}
    }

    //Events can be globally managed (in the owner class) or
    //forwarded to the state objects
    public override void Roll(RunnerCharacterController owner) {
		if(!owner.CheckForFall()) {
			owner.EnterState(RunnerStartRollingState.GetInstance());
		}
    }
}
