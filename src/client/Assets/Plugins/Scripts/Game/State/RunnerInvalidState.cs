/*
 * Has no entry or exit work of its own; each Process call moves the owner straight into the
 * running state.
 */
using UnityEngine;

public class RunnerInvalidState : State<RunnerCharacterController>
{
	private static RunnerInvalidState instance = null;
	public static RunnerInvalidState GetInstance() { 
		if(instance == null) {
			instance = new RunnerInvalidState();
		}
		return instance;
	}

    // Methods


    public override void Process(RunnerCharacterController owner) {
		owner.EnterState(RunnerRunningState.GetInstance());
    }
}
