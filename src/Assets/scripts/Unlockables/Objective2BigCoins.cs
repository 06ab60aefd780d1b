/*
 * Met when the player's hugeCoinsInRow reaches 2. Test only moves a locked objective to
 * just-unlocked, and does nothing while no player can be found.
 */
using UnityEngine;

public class Objective2BigCoins : PlayerBasedObjective
{
    private Objective2BigCoins()
        : base()
    {
        unlockName = "2 Giant Coins in row";
        description = "Get 2 Giant Coin powerups in a row in a single run";
        saveName = "Obj2GiantCoins";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;
        if (!RetrievePlayer())
            return;

        if (player.hugeCoinsInRow >= 2)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
