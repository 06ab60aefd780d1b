/*
 * Unlocks when a run reaches distance without any power-up used; once hasUsedPowerUp is set, that
 * run can no longer pass.
 */
using UnityEngine;

public class RunDistanceNoPupObjective : PlayerBasedObjective
{
    public float distance;

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (!RetrievePlayer())
            return;

        if (!player.hasUsedPowerUp && player.Distance >= distance)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
