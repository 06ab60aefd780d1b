using UnityEngine;

/////////////////////////////////////////////////////////////////////////
// <summary>
//  Base class of the states a StateMachine runs.
//  Every hook does nothing, a state overrides the ones it needs.
//  "owner" is the entity the state machine manages
// </summary>
/////////////////////////////////////////////////////////////////////////
public class State<T>
{
    // This method is invoked when entering the state
	public virtual void OnEnter(T owner)
	{
	}

    // This method is invoked when exiting the state
	public virtual void OnExit(T owner)
	{
	}

    // Called every frame (Update)
	public virtual void Process(T owner)
	{
	}

    // Called every physics step (FixedUpdate)
	public virtual void FixedProcess(T owner)
	{
	}

    //Events forwarded to the state objects
	public virtual void Jump(T owner)
	{
	}

	public virtual void Roll(T owner)
	{
	}
}
