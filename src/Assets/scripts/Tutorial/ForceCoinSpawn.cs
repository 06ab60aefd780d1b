/*
 * Spawns coins on this block's paths once per activation: Update runs a single time, disables
 * itself, and PoolStart re-enables it when the block is reused.
 */
using UnityEngine;

public class ForceCoinSpawn : MonoBehaviour
{
    public int startPath = 0;
    public int endPath;

    void Update()
    {
        WorldBlock block = gameObject.GetComponent<WorldBlock>();
        block.SpawnCoins(startPath, endPath, 0, GameObject.FindGameObjectWithTag("World").GetComponent<CoinSpawnManager>());
        enabled = false;
    }

    void PoolStart()
    {
        enabled = true;
    }
}
