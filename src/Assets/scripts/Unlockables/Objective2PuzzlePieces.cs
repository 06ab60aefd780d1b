/// <summary>
/// Met when the player's puzzlePiecesInRow reaches 2. Test only moves a locked objective to
/// just-unlocked and skips when no player is found.
/// </summary>
public class Objective2PuzzlePieces : PlayerBasedObjective
{
    private Objective2PuzzlePieces()
        : base()
    {
        unlockName = "2 Puzzle Pieces in row";
        description = "Get 2 Puzzle Piece powerups in a row in a single run";
        saveName = "Obj2PuzzlePieces";
    }

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;
        if (!RetrievePlayer())
            return;

        if (player.puzzlePiecesInRow >= 2)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
