/*
 * On a tap while live, broadcasts SetHardMode through the World object and flags hard mode on the
 * player's direct parent. It then spends and saves one stored hard mode, sends HardModeOn upward
 * and fades out the sibling buttons.
 */
using UnityEngine;

public class HUDBtnHardMode : HUDBtnStartOnly
{
	private void OnClick()
	{
		if (!this.alive)
        {
            return;
        }

		GameObject world = GameObject.FindGameObjectWithTag("World");
		world.BroadcastMessage("SetHardMode");
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.transform.parent.GetComponent<Player>().inHardMode = true;
		PlayerInfo.Instance.HardMode = PlayerInfo.Instance.HardMode - 1;
		PlayerInfo.Instance.Save();
		
		
		GameObject sceneMangager = GameObject.FindGameObjectWithTag("SceneManager");
		sceneMangager.GetComponent<SceneManager>().GetPlayerComponent().hasUsedPowerUp = true;

		this.transform.parent.parent.BroadcastMessage("HardModeOn");
        KillSiblingButtons();

        DataCollector.HardModeUsed = true;
	}
}
