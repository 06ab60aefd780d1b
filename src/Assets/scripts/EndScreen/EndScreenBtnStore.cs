/*
 * On click, broadcasts Store down from the grandparent transform.
 */
using UnityEngine;

public class EndScreenBtnStore : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        transform.parent.parent.BroadcastMessage("Store");
    }
}
