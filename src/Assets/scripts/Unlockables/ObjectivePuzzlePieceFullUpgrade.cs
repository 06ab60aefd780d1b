/// <summary>
/// Unlocks when PlayerInfo's PuzzlePowerUpLevel reaches 1, a lower threshold than the 5 used by the
/// other upgrade objectives.
/// </summary>
public class ObjectivePuzzlePieceFullUpgrade : Unlockable
{
    private ObjectivePuzzlePieceFullUpgrade()
        : base()
    {
        unlockName = "Upgraded Puzzle Piece";
        description = "Fully upgrade the Puzzle Piece powerup";
        saveName = "ObjUpgradePuzzlePiece";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (PlayerInfo.Instance.PuzzlePowerUpLevel >= 1)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
