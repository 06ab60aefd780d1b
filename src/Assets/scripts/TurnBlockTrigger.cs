/*
 * When a runner enters this trigger, it gets the TurnWorldBlock from the trigger's topmost
 * ancestor. Leaving the trigger clears that reference.
 */
using UnityEngine;

public class TurnBlockTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider collider)
	{
		RunnerCharacterController rcc = collider.GetComponent<RunnerCharacterController>();
		Transform curTransform = transform;
		if (rcc != null)
		{
			// The loop climbs to the scene root, so the trigger collider can sit at any depth
			// under its block.
			while (curTransform.parent != null)
			{
				curTransform = curTransform.parent;
			}
			rcc.turnBlock = curTransform.gameObject.GetComponent<TurnWorldBlock>();
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		RunnerCharacterController rcc = collider.GetComponent<RunnerCharacterController>();
		if (rcc != null)
		{
			rcc.turnBlock = null;
		}
	}
}
