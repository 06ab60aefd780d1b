/*
 * Met when the player's magnetsInRow reaches 2. Test changes only a locked objective and skips
 * when no player is found.
 */
using UnityEngine;

public class Objective2Magnets : PlayerBasedObjective
{
    private Objective2Magnets()
        : base()
    {
        unlockName = "2 Magnets in row";
        description = "Get 2 Magnet powerups in a row in a single run";
        saveName = "Obj2Magnets";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;
        if (!RetrievePlayer())
            return;

        if (player.magnetsInRow >= 2)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
