/*
 * Unlocks when PlayerInfo's InvincibleLevel reaches 5; it reads saved player info, so no run needs
 * to be active.
 */
using UnityEngine;

public class ObjectiveInvincibilityFullUpgrade : Unlockable
{
    private ObjectiveInvincibilityFullUpgrade()
        : base()
    {
        unlockName = "Upgraded Invincibility";
        description = "Fully upgrade the Invincibility powerup";
        saveName = "ObjUpgradeInvincibility";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (PlayerInfo.Instance.InvincibleLevel >= 5)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
