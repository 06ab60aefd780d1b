using UnityEngine;

// Blob shadow under the runner: follows the player along the ground, keeping its own height.
public class PlayerShadow : MonoBehaviour
{
	public GameObject player;
	
	void LateUpdate()
	{
		if(player == null)
		{
			return;
		}
		
		Vector3 pos = transform.position;
		pos.x = player.transform.position.x;
		pos.z = player.transform.position.z;
		transform.position = pos;
	}
}
