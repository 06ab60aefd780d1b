/*
 * Base for objectives that read the current run's Player. RetrievePlayer looks it up through the
 * SceneManager-tagged object only while none is cached, and reports whether one is available.
 */
using UnityEngine;

public abstract class PlayerBasedObjective : Unlockable
{
    protected Player player = null;

    protected bool RetrievePlayer()
    {
        // Once found, the player is cached and reused without another lookup.
        if (player == null)
        {
            GameObject sceneManager = GameObject.FindGameObjectWithTag("SceneManager");
            SceneManager sceneManagerComp = sceneManager.GetComponent<SceneManager>();
            player = sceneManagerComp.GetPlayerComponent();
        }
        return (player != null);
    }
}
