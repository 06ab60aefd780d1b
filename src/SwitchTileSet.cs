using UnityEngine;

// On a transition block: when it spawns, its chain carries on with this tile set.
public class SwitchTileSet : MonoBehaviour 
{
	public GameObject newTileSetPrefab;
}
