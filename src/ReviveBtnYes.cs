/*
 * Takes one super revive or one normal revive depending on useInvincibility, saves PlayerInfo, and
 * broadcasts UseRevive with that flag to the parent's objects.
 */
using UnityEngine;

public class ReviveBtnYes : MonoBehaviour
{
    public bool useInvincibility = false;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnClick()
    {
        if (useInvincibility)
        {
            PlayerInfo.Instance.SuperRevive = PlayerInfo.Instance.SuperRevive - 1;
        }
        else
        {
            PlayerInfo.Instance.Revive = PlayerInfo.Instance.Revive - 1;
        }
        PlayerInfo.Instance.Save();
        transform.parent.BroadcastMessage("UseRevive", useInvincibility);
    }
}
