using UnityEngine;

/// <summary>
/// Middle phase of a roll. It lasts aiInput.rollingDuration, then moves to the end-roll state. The
/// single shared instance keeps no state, so the timer lives on the owner.
/// </summary>
public class RunnerRollingState : State<RunnerCharacterController>
{
	private static RunnerRollingState instance = null;
	public static RunnerRollingState GetInstance() { 
		if(instance == null) {
			instance = new RunnerRollingState();
		}
		return instance;
	}

    // Methods
    // This method is invoked when entering the state
    // "owner" is the entity the state machine manages
    public override void OnEnter(RunnerCharacterController owner) {
		owner.GetComponentInChildren<Animation>().Play("roll");
		owner.rollDuration = owner.aiInput.rollingDuration;
    }
    public override void Process(RunnerCharacterController owner) {
		owner.rollDuration -= Time.deltaTime;
		if(owner.rollDuration <= 0) {
			owner.EnterState(RunnerEndRollingState.GetInstance());
		}
    }

    //Events can be globally managed (in the owner class) or
    //forwarded to the state objects
    public override void Jump(RunnerCharacterController owner) {
		// Upper-body collision was turned off on entering the roll. Jumping out skips the end
		// state, so it is turned back on here.
		owner.SetUpperBodyCollisionEnabled(true);
		owner.EnterState(RunnerJumpingState.GetInstance());
    }
}
