/*
 * On click, broadcasts Home down from the grandparent object.
 */
using UnityEngine;

public class EndScreenBtnMainMenu : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        transform.parent.parent.gameObject.BroadcastMessage("Home");
    }
}
