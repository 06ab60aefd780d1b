using UnityEngine;
using System.Collections.Generic;

public class DuckTripDirectionChooser : MonoBehaviour {
	public List<GameObject> coinSpawners;

	// Use this for initialization
	void PoolStart() {
		//We've spawned, so do the logic here.
		WorldBlock scriptWorldBlock = gameObject.GetComponent<WorldBlock>();
		int choice = Random.Range(0, coinSpawners.Count);
		
		if(scriptWorldBlock != null && coinSpawners.Count > 0) {
			scriptWorldBlock.coinSpawners.Add(coinSpawners[choice]);
		}

		//Now do the hazards
		Hazard[] hazards = GetComponentsInChildren<Hazard>();
		foreach(Hazard hazard in hazards) {
			if(hazard.duckJumpHazard) {
				//Jump one
				//Choose 0 == duck, 1 == jump
				if(choice == 0) {
					hazard.jumpHazard = false;
					hazard.duckHazard = true;
				}
				else {
					hazard.jumpHazard = true;
					hazard.duckHazard = false;
				}
			}
		}

		//We don't need to run any more.
		enabled = false;
	}
}
