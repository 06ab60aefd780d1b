/// <summary>
/// Met when the player's boostsInRow reaches 2. Test changes only a locked objective and skips when
/// no player is found.
/// </summary>
public class Objective2Boosts : PlayerBasedObjective
{
    private Objective2Boosts()
        : base()
    {
        unlockName = "2 Boosts in row";
        description = "Get 2 Boost powerups in a row in a single run";
        saveName = "Obj2Boosts";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;
        if (!RetrievePlayer())
            return;

        if (player.boostsInRow >= 2)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
