/*
 * Pauses the game while offering a revive, removes the revive buttons the player cannot use, and
 * restores time when it is destroyed. The buttons broadcast UseRevive or DeclineRevive, which pass
 * control to the scene manager and destroy the screen.
 */
using UnityEngine;

public class ReviveScreen : MonoBehaviour
{
    public GameObject SceneManagerGOB;
    public GameObject GameWorldGOB;
    public GameObject PlayerGOB;

    public GameObject ReviveButton;
    public GameObject DemiReviveButton;
    public GameObject NoButton;
	// Use this for initialization
	void Start ()
    {
        Time.timeScale = 0;
        Player currentPlayer = PlayerGOB.GetComponent<Player>();
        // When a normal revive is not available, No takes the demi button's slot and the demi
        // button moves into the revive button's slot.
        if (PlayerInfo.Instance.Revive <= 0 || currentPlayer.usedNormalRevive)
        {
            NoButton.transform.position = DemiReviveButton.transform.position;
            DemiReviveButton.transform.position = ReviveButton.transform.position;
            Destroy(ReviveButton);
        }

        // This runs after the shift above. If neither revive is available, No ends up in the first
        // slot.
        if (PlayerInfo.Instance.SuperRevive <= 0 || currentPlayer.UsedSuperRevive)
        {
            NoButton.transform.position = DemiReviveButton.transform.position;
            Destroy(DemiReviveButton);
        }
	}

    /// <summary>
    /// Both the live time scale and the scene manager's stored time scale are reset to 1, so every
    /// exit path unpauses the game.
    /// </summary>
    void OnDestroy()
    {
        SceneManagerGOB.GetComponent<SceneManager>().storedTimeScale = 1;
        Time.timeScale = 1;
    }

    void UseRevive(bool useInvincibility)
    {
        SceneManagerGOB.GetComponent<SceneManager>().RevivePlayer(useInvincibility);
        Destroy(gameObject);
    }

    void DeclineRevive()
    {
        SceneManagerGOB.GetComponent<SceneManager>().GameOver();
        Destroy(gameObject);
    }
}
