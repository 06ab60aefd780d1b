/*
 * On a tap while the button is live, adds a start boost to the topmost ancestor of the
 * Player-tagged object. It then spends and saves one stored boost and fades out the sibling
 * buttons.
 */
using UnityEngine;

public class HUDBtnBoost : HUDBtnStartOnly
{
    private void OnClick()
    {
        if (!this.alive)
        {
            return;
        }

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Transform parent = player.transform;
        while (parent.parent != null)
        {
            parent = parent.parent;
        }
        parent.gameObject.AddComponent<PowerupStartBoost>();
        parent.gameObject.GetComponent<Player>().hasUsedPowerUp = true;
        PlayerInfo.Instance.StartBoost = PlayerInfo.Instance.StartBoost - 1;
        PlayerInfo.Instance.Save();
        KillSiblingButtons();

        DataCollector.StartBoostUsed = true;
    }
}
