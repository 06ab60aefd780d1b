/*
 * On click, broadcasts ShowFacebookPost down from the grandparent object.
 */
using UnityEngine;

public class EndScreenBtnFacebook : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        transform.parent.parent.gameObject.BroadcastMessage("ShowFacebookPost");
    }
}
