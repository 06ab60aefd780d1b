/*
 * Finishes the tutorial once per activation: the first collider entry turns coin spawning back on,
 * resumes world time, clears the tutorial respawn spot and sets the tutorial as no longer shown.
 */
using UnityEngine;

public class EndTutorialTrigger : MonoBehaviour {
	private bool activated;
	 void Start()
	{
		activated = false;
	}

	/// <summary>
	/// Runs the same reset as Start, so the trigger can fire again.
	/// </summary>
	void PoolStart()
	{
		Start();
	}
	
	void OnTriggerEnter (Collider collider) {
		if(activated)
		{
			return;
		}

		GameObject world = GameObject.FindGameObjectWithTag("World");
		world.GetComponent<CoinSpawnManager>().enabled = true;
		world.GetComponent<PowerUpSpawnManager>().PowerupDeActivated();
		world.GetComponent<GameWorld>().EnableTime();
		world.GetComponent<GameWorld>().tutorialRespawnSpot = -1;
		PlayerInfo.Instance.flurryFinishTutorial = true;
		PlayerInfo.Instance.ShowTutorial = 0;
		PlayerInfo.Instance.flurryFinishTutorial = false;
		
		activated = true;
	}
}
