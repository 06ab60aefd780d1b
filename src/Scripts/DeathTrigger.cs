using UnityEngine;

public class DeathTrigger : MonoBehaviour
{
	//// VARIABLES ///////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////
	public enum DeathType { DT_NONE, DT_PIT, DT_DUMMIES, DT_DODGE }
	public bool absoluteDeath = false;
	public bool jumpOverTrigger = false;
	public DeathType type = DeathType.DT_NONE;
	////////////////////////////////////////////////////////////////////////////
	//// EVENT HANDLERS //////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////
	void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
			bool possible = false;
			GameObject playerObject = null;
			GameObject characterObject = null;
			//The upper body collider sits one level deeper in the hierarchy
			//than the character's own collider.
			if (collider.name.Equals("UpperBody"))
			{
				playerObject = collider.transform.parent.parent.gameObject;
				characterObject = collider.transform.parent.gameObject;
			}
			else
			{
				playerObject = collider.transform.parent.gameObject;
				characterObject = collider.gameObject;
			}
			if (characterObject.GetComponent<RunnerCharacterController>().aiInput.enabled == true)
			{ //Not dead if AI is enabled, where dead is because it's a player term.
				possible = true;
			}

			if (playerObject != null && playerObject.GetComponent<PowerupInvincible>() != null) {
				possible = true;
			}

			if (jumpOverTrigger) {
				//This is a jump trigger, so it's okay if we have high vertical velocity.
				if(characterObject.rigidbody == null || characterObject.rigidbody.velocity.y >= 3) {
					possible = true;
				}
			}

			// absoluteDeath kills even when the AI, invincibility or jump exemptions apply.
			if ((!possible) || absoluteDeath)
			{
				// DT_NONE updates no counter and logs nothing, but the player still dies.
				switch (type)
				{
				case DeathType.DT_DODGE:
					PlayerInfo.Instance.DeadByNotDodging++;
					if(FlurryAdapter.adapter != null) {
						FlurryAdapter.adapter.LogEvent("Death by not dodging");
					}
					break;
				case DeathType.DT_DUMMIES:
					PlayerInfo.Instance.DeadByDummyCount++;
					if(FlurryAdapter.adapter != null) {
						FlurryAdapter.adapter.LogEvent("Death by dummies");
					}
					break;
				case DeathType.DT_PIT:
					PlayerInfo.Instance.DeadByFalling++;
					if(FlurryAdapter.adapter != null) {
						FlurryAdapter.adapter.LogEvent("Death by falling");
					}
					break;
				}
				// Several triggers can fire for one death; GameWorld.PlayerDied ignores repeats
				// until it resets its flag.
				GameObject.FindGameObjectWithTag("World").BroadcastMessage("PlayerDied");
			}
		}
	}
}
