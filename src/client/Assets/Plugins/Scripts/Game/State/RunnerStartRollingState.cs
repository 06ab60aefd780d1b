/*
 * First of the roll states: it plays into_roll, turns off upper body collision and counts the
 * roll, then hands over to RunnerRollingState once the clip stops. A jump during this state turns
 * upper body collision back on before entering RunnerJumpingState.
 */
using UnityEngine;

public class RunnerStartRollingState : State<RunnerCharacterController>
{
	private static RunnerStartRollingState instance = null;
	public static RunnerStartRollingState GetInstance() { 
		if(instance == null) {
			instance = new RunnerStartRollingState();
		}
		return instance;
	}

    // Methods
    // This method is invoked when entering the state
    // "owner" is the entity the state machine manages
    public override void OnEnter(RunnerCharacterController owner) {
		owner.GetComponentInChildren<Animation>().Play("into_roll");
		owner.SetUpperBodyCollisionEnabled(false);
		owner.player.numRolls++;
    }
    public override void Process(RunnerCharacterController owner) {
		if(!owner.GetComponentInChildren<Animation>().IsPlaying("into_roll")) {
			owner.EnterState(RunnerRollingState.GetInstance());
		}
    }

    public override void Jump(RunnerCharacterController owner) {
		owner.SetUpperBodyCollisionEnabled(true);
		owner.EnterState(RunnerJumpingState.GetInstance());
    }
}
