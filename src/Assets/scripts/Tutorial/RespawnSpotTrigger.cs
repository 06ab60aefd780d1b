/*
 * Records a tutorial respawn point. The first entry writes the tile set index captured at Start
 * into GameWorld.tutorialRespawnSpot, and later entries are ignored until PoolStart resets it for
 * reuse.
 */
using UnityEngine;

public class RespawnSpotTrigger : MonoBehaviour {

    public int respawnIndex = 0;
    private bool activated = false;

    void Start()
    {
        activated = false;
        // The index is captured when the block starts, not when it is entered, and overwrites any
        // value set in the inspector.
        respawnIndex = (BlockChain.chainRegistery[0].GetCurrentTileSet() as TutorialTileSet).currentIndex;
    }

    void PoolStart()
    {
        Start();
    }

    void OnTriggerEnter( Collider collider )
    {
        if(activated)
        {
            return;
        }

        GameObject worldObject = GameObject.FindGameObjectWithTag("World");
        if(worldObject == null)
        {
            return;
        }

        GameWorld world = worldObject.GetComponent<GameWorld>();
        if(world == null)
        {
            return;
        }

        world.tutorialRespawnSpot = respawnIndex;
        // activated is set only after a successful write, so an entry while no World exists lets a
        // later entry try again.
        activated = true;
    }
}
