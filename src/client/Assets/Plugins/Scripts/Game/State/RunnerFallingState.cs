/*
 * Plays the fall clip on entry, then polls the owner each Process call and stays falling until
 * CheckForFall reports false.
 */
using UnityEngine;

public class RunnerFallingState : State<RunnerCharacterController>
{
	private static RunnerFallingState instance = null;
	public static RunnerFallingState GetInstance() { 
		if(instance == null) {
			instance = new RunnerFallingState();
		}
		return instance;
	}
	// Methods

    public override void OnEnter(RunnerCharacterController owner) {
		owner.GetComponentInChildren<Animation>().Play("fall");
    }

    public override void Process(RunnerCharacterController owner) {
		// Landing starts on the first Process call where CheckForFall turns false.
		if(!owner.CheckForFall()) {
			owner.EnterState(RunnerLandingState.GetInstance());
		}
    }

    public override void OnExit(RunnerCharacterController owner) {
    }
}
