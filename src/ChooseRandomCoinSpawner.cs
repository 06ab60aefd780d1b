/*
 * At Awake, registers one random spawner with the sibling WorldBlock, then disables itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChooseRandomCoinSpawner : MonoBehaviour {

	public List<GameObject> coinSpawners;

	// Use this for initialization
	void Awake () 
	{
		WorldBlock block = gameObject.GetComponent<WorldBlock>();
		
		if(block != null && coinSpawners.Count > 0)
		{
			// Integer Range excludes the max, so indices run from 0 to Count-1.
			block.coinSpawners.Add(coinSpawners[UnityEngine.Random.Range(0, coinSpawners.Count)]);
		}
		
		enabled = false;
	}
}
