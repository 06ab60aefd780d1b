using UnityEngine;

/////////////////////////////////////////////////////////////////////////
// <summary>
//  Runs one State at a time for its owner and forwards the frame
//  updates and the events to it.
// </summary>
/////////////////////////////////////////////////////////////////////////
public class StateMachine<T>
{
	public T owner;

	private State<T> currentState = null;

    /////////////////////////////////////////////////////////////////////////
    // EnterState
    //	- leaves the current state and enters the new one, also when it is
    //	the same state; states call this from their own Process
    /////////////////////////////////////////////////////////////////////////
	public void EnterState(State<T> newState)
	{
		if(currentState != null)
		{
			currentState.OnExit(owner);
		}

		currentState = newState;

		if(currentState != null)
		{
			currentState.OnEnter(owner);
		}
	}

	public void Process()
	{
		if(currentState != null)
		{
			currentState.Process(owner);
		}
	}

	public void FixedProcess()
	{
		if(currentState != null)
		{
			currentState.FixedProcess(owner);
		}
	}

	public void Jump()
	{
		if(currentState != null)
		{
			currentState.Jump(owner);
		}
	}

	public void Roll()
	{
		if(currentState != null)
		{
			currentState.Roll(owner);
		}
	}
}
