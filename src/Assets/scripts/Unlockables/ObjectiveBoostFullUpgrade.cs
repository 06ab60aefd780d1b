/*
 * Unlocks when PlayerInfo's BoostLevel reaches 5; it needs no Player, so it can pass outside a
 * run.
 */
using UnityEngine;

public class ObjectiveBoostFullUpgrade : Unlockable
{
    private ObjectiveBoostFullUpgrade()
        : base()
    {
        unlockName = "Upgraded Boost";
        description = "Fully upgrade the Boost powerup";
        saveName = "ObjUpgradeBoost";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (PlayerInfo.Instance.BoostLevel >= 5)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
