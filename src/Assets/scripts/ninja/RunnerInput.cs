using UnityEngine;

/////////////////////////////////////////////////////////////////////////
// <summary>
//  RunnerInput
//  - Base class for Runner Input. Player input should derive from this.
//  - Goals: be independent from what game type we're currently using
/////////////////////////////////////////////////////////////////////////
public abstract class RunnerInput : MonoBehaviour {
	
	public abstract void Reset();
	
	public abstract bool TurnRight(bool silentCheck);
	public abstract bool TurnLeft(bool silentCheck);
	
	public abstract bool Jump(bool silentCheck);
	public abstract bool Roll(bool silentCheck);
	
	public abstract float GetStrafeValue();
	public abstract bool Tap(bool silentCheck);
};
