/*
 * Unlocks when PlayerInfo's BigCoinLevel reaches 5; it reads saved player info, so no run needs to
 * be active.
 */
using UnityEngine;

public class ObjectiveHugeCoinFullUpgrade : Unlockable
{
    private ObjectiveHugeCoinFullUpgrade()
        : base()
    {
        unlockName = "Upgraded Huge Coin";
        description = "Fully upgrade the Huge Coin powerup";
        saveName = "ObjUpgradeHugeCoin";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (PlayerInfo.Instance.BigCoinLevel >= 5)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
