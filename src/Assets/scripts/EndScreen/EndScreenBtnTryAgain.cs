/*
 * On click, broadcasts TryAgain down from the grandparent object.
 */
using UnityEngine;

public class EndScreenBtnTryAgain : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        transform.parent.parent.gameObject.BroadcastMessage("TryAgain");
    }
}
