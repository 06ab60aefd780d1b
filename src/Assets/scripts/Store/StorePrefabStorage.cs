/*
 * Holds a manager prefab for each store; the Google adapter instantiates googleIAPManager in
 * Awake.
 */
using UnityEngine;

public class StorePrefabStorage : MonoBehaviour {

    public GameObject amazonIAPManager;
    public GameObject googleIAPManager;
    public GameObject iTunesIAPManager;
}
