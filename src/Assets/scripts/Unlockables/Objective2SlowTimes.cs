/*
 * Met when the player's slowTimesInRow reaches 2. Test only moves a locked objective to
 * just-unlocked and skips when no player is found.
 */
using UnityEngine;

public class Objective2SlowTimes : PlayerBasedObjective {
    private Objective2SlowTimes()
        : base()
    {
        unlockName = "2 Slow Times in row";
        description = "Get 2 Slow Time powerups in a row in a single run";
        saveName = "Obj2SlowTimes";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;
        if (!RetrievePlayer())
            return;

        if (player.slowTimesInRow >= 2)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
