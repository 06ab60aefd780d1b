/*
 * Unlocks when PlayerInfo's SlowLevel reaches 5; it reads saved player info, so no run needs to be
 * active.
 */
using UnityEngine;

public class ObjectiveSlowTimeFullUpgrade : Unlockable
{
    private ObjectiveSlowTimeFullUpgrade()
        : base()
    {
        unlockName = "Upgraded Slow Time";
        description = "Fully upgrade the Slow Time powerup";
        saveName = "ObjUpgradeSlowTime";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (PlayerInfo.Instance.SlowLevel >= 5)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
