/// <summary>
/// Met when the player's invinciblesInRow reaches 2. Test only moves a locked objective to
/// just-unlocked and skips when no player is found.
/// </summary>
public class Objective2Invincibilities : PlayerBasedObjective
{
    private Objective2Invincibilities()
        : base()
    {
        unlockName = "2 Invincibilities in row";
        description = "Get 2 Invincibility powerups in a row in a single run";
        saveName = "Obj2Invincibilities";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;
        if (!RetrievePlayer())
            return;

        if (player.invinciblesInRow >= 2)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
