/*
 * On a tap while live, adds a super start boost to the topmost ancestor of the Player-tagged
 * object. It then spends and saves one stored super start and fades out the sibling buttons.
 */
using UnityEngine;

public class HUDBtnSuperBoost : HUDBtnStartOnly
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
        parent.gameObject.AddComponent<PowerupStartSuperBoost>();
        parent.gameObject.GetComponent<Player>().hasUsedPowerUp = true;
        PlayerInfo.Instance.SuperStart = PlayerInfo.Instance.SuperStart - 1;
        PlayerInfo.Instance.Save();
        KillSiblingButtons();

        DataCollector.StartSuperBoostUsed = true;
    }
}
