/*
 * When a collider carrying RunnerCharacterController enters, aims it at the first hazard and
 * switches it into the grapple jump state.
 */
using UnityEngine;

public class ClickHazardTrigger : MonoBehaviour 
{
	public GameObject firstClickHazard = null;
	
	void OnTriggerEnter(Collider collider)
	{
		RunnerCharacterController controller = collider.gameObject.GetComponent<RunnerCharacterController>();
		
		if(controller != null)
		{
			controller.clickHazardTarget = firstClickHazard;
			controller.EnterState(MomentumGrappleJumpState.GetInstance());
		}
	}
}
