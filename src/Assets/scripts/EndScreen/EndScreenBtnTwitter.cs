/*
 * On click, broadcasts ShowTwitterTweet down from the grandparent object.
 */
using UnityEngine;

public class EndScreenBtnTwitter : MonoBehaviour
{
    void OnClick()
    {
        transform.parent.parent.gameObject.BroadcastMessage("ShowTwitterTweet");
    }
}
