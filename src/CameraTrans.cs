/*
 * When an object tagged Player enters, broadcasts the layer message matching this volume's height
 * to the main camera and its children.
 */
using UnityEngine;

public class CameraTrans : MonoBehaviour {
	public enum WorldHeight {
		WH_HIGH,
		WH_MID,
		WH_LOW
	}
	
	public WorldHeight height;
	
	void OnTriggerEnter(Collider collider){
		if (collider.CompareTag("Player")) {		
			if (height == WorldHeight.WH_HIGH) {
				Camera.main.BroadcastMessage("TopLayer");
			}else if(height == WorldHeight.WH_MID){
				Camera.main.BroadcastMessage("MidLayer");
			}else if(height == WorldHeight.WH_LOW){
				Camera.main.BroadcastMessage("LowLayer");
			}
		}
	}
}
