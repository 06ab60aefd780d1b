/*
 * Places pooled coins along one of nine splines picked by start and end path indices, parenting
 * each coin to the given WorldBlock. SpawnCoins places every node at once, while SpawnCoin places
 * one per call and returns the next index, or -1 after the last, so a caller can spread the work
 * over frames. Both hand placement to CreateCoin, which takes the prefab from the
 * CoinSpawnManager.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {
	
	public GameObject path00, path01, path02, path10, path11, path12, path20, path21, path22;
	public GameObject pickUpPrefab;
	public int numCoins;
	
	public int SpawnCoin(WorldBlock block, int startPath, int endPath, CoinSpawnManager csm, int index)
	{
		Transform baseTransform = block.gameObject.transform;
		CHSpline spline;
		
		// startPath selects the first digit of the path field and endPath the second; any value
		// other than 0 or 1 falls through to 2, so startPath 5 with endPath 1 uses path21.
		if(startPath == 0)
		{
			if(endPath == 0)
			{
				spline = path00.GetComponent<CHSpline>();
			}
			else if(endPath == 1)
			{
				spline = path01.GetComponent<CHSpline>();
			}
			else
			{
				spline = path02.GetComponent<CHSpline>();
			}
		}
		else if(startPath == 1)
		{
			if(endPath == 0)
			{
				spline = path10.GetComponent<CHSpline>();
			}
			else if(endPath == 1)
			{
				spline = path11.GetComponent<CHSpline>();
			}
			else
			{
				spline = path12.GetComponent<CHSpline>();
			}
		}
		else
		{
			if(endPath == 0)
			{
				spline = path20.GetComponent<CHSpline>();
			}
			else if(endPath == 1)
			{
				spline = path21.GetComponent<CHSpline>();
			}
			else
			{
				spline = path22.GetComponent<CHSpline>();
			}
		}
		
		{
			CreateCoin(block, index, baseTransform, spline, csm);
		}
		
		// With numCoins 3, calls with index 0 and 1 return 1 and 2, and index 2 returns -1 after
		// placing the last coin.
		++index;
		
		if(index >= numCoins)
		{
			return -1;
		}
		
		return index;
	}
	
	public void SpawnCoins(WorldBlock block, int startPath, CoinSpawnManager csm, int endPath)
	{
		Transform baseTransform = block.gameObject.transform;
		CHSpline spline;
		
		if(startPath == 0)
		{
			if(endPath == 0)
			{
				spline = path00.GetComponent<CHSpline>();
			}
			else if(endPath == 1)
			{
				spline = path01.GetComponent<CHSpline>();
			}
			else
			{
				spline = path02.GetComponent<CHSpline>();
			}
		}
		else if(startPath == 1)
		{
			if(endPath == 0)
			{
				spline = path10.GetComponent<CHSpline>();
			}
			else if(endPath == 1)
			{
				spline = path11.GetComponent<CHSpline>();
			}
			else
			{
				spline = path12.GetComponent<CHSpline>();
			}
		}
		else
		{
			if(endPath == 0)
			{
				spline = path20.GetComponent<CHSpline>();
			}
			else if(endPath == 1)
			{
				spline = path21.GetComponent<CHSpline>();
			}
			else
			{
				spline = path22.GetComponent<CHSpline>();
			}
		}
		
		for (int i = 0; i < numCoins; ++i)
		{
			CreateCoin(block, i, baseTransform, spline, csm);
		}
	}
	
	private void CreateCoin(	WorldBlock block, int index, Transform baseTransform, 
								CHSpline spline, CoinSpawnManager csm)
	{
		GameObject coin;
		// The spline's local node position, raised by the block's coinSpawnerYOffset, becomes the
		// coin's position relative to the block transform.
		Vector3 v = spline.GetLocalNodePosition(index);
		v.y += block.coinSpawnerYOffset;
		coin = ObjectPoolManager.CreateObject(csm.GetCurrentCoinPrefab());
		
		// Parenting first makes the following localPosition relative to the block.
		coin.transform.parent = baseTransform;
		coin.transform.localPosition = v;
	}
}
