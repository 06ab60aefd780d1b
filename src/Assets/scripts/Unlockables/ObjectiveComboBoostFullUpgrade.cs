/*
 * Unlocks when PlayerInfo's MultiplierLevel reaches 5; it reads saved player info rather than the
 * current run.
 */
using UnityEngine;

public class ObjectiveComboBoostFullUpgrade : Unlockable
{
    private ObjectiveComboBoostFullUpgrade()
        : base()
    {
        unlockName = "Upgraded Combo Boost";
        description = "Fully upgrade the Combo Boost powerup";
        saveName = "ObjUpgradeComboBoost";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (PlayerInfo.Instance.MultiplierLevel >= 5)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
