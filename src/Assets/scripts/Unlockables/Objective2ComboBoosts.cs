/// <summary>
/// Met when the player's comboBoostsInRow reaches 2. Test changes only a locked objective and skips
/// when no player is found.
/// </summary>
public class Objective2ComboBoosts : PlayerBasedObjective
{
    private Objective2ComboBoosts() : base()
    {
        unlockName = "2 Combo Boosts in row";
        description = "Get 2 Combo Boost powerups in a row in a single run";
        saveName = "Obj2ComboBoosts";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;
        if (!RetrievePlayer())
            return;

        if (player.comboBoostsInRow >= 2)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
