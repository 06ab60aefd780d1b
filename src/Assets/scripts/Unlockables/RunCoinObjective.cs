/*
 * Unlocks when the current run's Coins reaches the coins field; for example, with coins set to 500
 * it passes at exactly 500.
 */
using UnityEngine;

public class RunCoinObjective : PlayerBasedObjective
{
    public int coins;

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (!RetrievePlayer())
            return;

        if (player.Coins >= coins)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
