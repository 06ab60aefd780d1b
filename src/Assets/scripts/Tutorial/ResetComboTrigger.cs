/*
 * Resets the combo of any entering object that has a RunnerCharacterController on itself or a
 * child.
 */
using UnityEngine;

public class ResetComboTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider collider)
	{
		RunnerCharacterController character = collider.gameObject.GetComponentInChildren<RunnerCharacterController> ();
		if(character != null)
		{
			character.ResetCombo();
		}
	}
}
