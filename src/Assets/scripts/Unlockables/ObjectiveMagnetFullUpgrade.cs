/// <summary>
/// Unlocks when PlayerInfo's MagnetLevel reaches 5, read from saved player info rather than the
/// current run.
/// </summary>
public class ObjectiveMagnetFullUpgrade : Unlockable
{
    private ObjectiveMagnetFullUpgrade()
        : base()
    {
        unlockName = "Upgraded Magnet";
        description = "Fully upgrade the Magnet powerup";
        saveName = "ObjUpgradeMagnet";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (PlayerInfo.Instance.MagnetLevel >= 5)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
