/*
 * On click, broadcasts GoBack to the grandparent and all its descendants.
 */
using UnityEngine;

public class BuyCoinsBtnBack : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        transform.parent.parent.BroadcastMessage("GoBack");
    }
}
