/*
 * An empty behaviour whose Start and Update do nothing; it does not derive from StoreInterface.
 */
using UnityEngine;

public class PCTestStoreInterface : MonoBehaviour
{
    void Start ()
    {
    }
    
    void Update ()
    {	
    }
}
