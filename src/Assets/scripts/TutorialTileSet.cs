/*
 * Hands out the tutorial's pregenerated block prefabs in list order. Before that, InitChain resets
 * the index, turns off coin spawning, calls PowerupActivated on the power-up spawner and disables
 * world time.
 */
using UnityEngine;

public class TutorialTileSet : TileSet 
{
	public int currentIndex;
	
	public override void InitChain(BlockChain chain, GameWorld world)
	{
		currentIndex = 0;
		world.gameObject.GetComponent<CoinSpawnManager>().enabled = false;
		world.gameObject.GetComponent<PowerUpSpawnManager>().PowerupActivated();
		world.DisableTime();
	}
	
	public override Object ChooseBlockTemplate(BlockChain chain)
	{
		Object template;
		if (currentIndex < pregeneratedBlockListPrefabs.Count)
		{
			template = pregeneratedBlockListPrefabs[currentIndex];
			++currentIndex;
		}
		else
		{
			// Once the list is used up, every later call returns the first neighbor-transition
			// prefab.
			template = neighborTransitionPrefabs[0];
		}
		return template;
	}
}
