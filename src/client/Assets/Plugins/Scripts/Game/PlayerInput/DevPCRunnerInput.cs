/*
 * Stands in for player input from the keyboard. A and D held down move a strafe value between -1
 * and 1 each physics step, while W, S, Q, E and Space broadcast jump, roll, turn and tap messages
 * on key press. The RunnerInput overrides report the same key presses and ignore silentCheck.
 */
using UnityEngine;

public class DevPCRunnerInput : RunnerInput {
	
	private float strafeValue;
	
	private bool strafeLeftDown;
	private bool strafeRightDown;
	
	private float strafeSpeed;
	
	// Use this for initialization
	void Start () {
		Reset();	
	}
	
	void FixedUpdate() {
		if(strafeLeftDown) {
			// The held flags are set in Update and integrated here: with TiltSensitivity 1,
			// strafeSpeed is 8 per second, so the value goes from 0 to 1 in 0.125 seconds.
			strafeValue -= strafeSpeed * Time.fixedDeltaTime;
		}
		if(strafeRightDown) {
			strafeValue += strafeSpeed * Time.fixedDeltaTime;
		}
		
		strafeValue = Mathf.Clamp(strafeValue, -1f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.A)) {
			strafeLeftDown = true;
		}
		if(Input.GetKeyUp(KeyCode.A)) {
			strafeLeftDown = false;
		}
		
		if(Input.GetKeyDown(KeyCode.D)) {
			strafeRightDown = true;
		}
		if(Input.GetKeyUp(KeyCode.D)) {
			strafeRightDown = false;
		}
		
		if(Input.GetKeyDown(KeyCode.W)) {
			gameObject.BroadcastMessage("PlayerJump");
		}
		if(Input.GetKeyDown(KeyCode.S)) {
			gameObject.BroadcastMessage("PlayerRoll");
		}
		if(Input.GetKeyDown(KeyCode.Q)) {
			gameObject.BroadcastMessage("PlayerTurnLeft");
		}
		if(Input.GetKeyDown(KeyCode.E)) {
			gameObject.BroadcastMessage("PlayerTurnRight");
		}
	
		if(Input.GetKeyDown(KeyCode.Space)) {
			gameObject.BroadcastMessage("PlayerTap");
		}
	
	}
	
	public override void Reset() {
		strafeValue = 0f;
		strafeLeftDown = false;
		strafeRightDown = false;
		
		// Read on each Reset, so a sensitivity change takes effect after the next Reset.
		strafeSpeed = 8f * PlayerInfo.Instance.TiltSensitivity;
	}
	
	public override bool Jump(bool silentCheck) {
		return (Input.GetKeyDown(KeyCode.W));
	}
	
	public override bool Roll(bool silentCheck) {
		return (Input.GetKeyDown(KeyCode.S));
	}
	
	public override bool TurnRight(bool silentCheck) {
		return (Input.GetKeyDown(KeyCode.E));
	}
	
	public override bool TurnLeft(bool silentCheck) {
		return (Input.GetKeyDown(KeyCode.Q));
	}
	
	public override float GetStrafeValue() {
		return strafeValue;
	}
	
	public override bool Tap(bool silentCheck) {
		return (Input.GetKeyDown(KeyCode.Space));
	}
}
