/*
 * Unlocks once PuzzlePieces reports at least numChars characters unlocked. The PuzzlePieces
 * component is looked up through the SceneManager-tagged object on the first locked test and then
 * cached.
 */
using UnityEngine;

public class CharacterUnlockObjective : Unlockable
{
    public int numChars;
    protected PuzzlePieces puzzles;

    public override void Test()
    {
        if (lockType != LockType.LT_LOCKED)
            return;

        if (puzzles == null)
        {
            GameObject sceneManager = GameObject.FindGameObjectWithTag("SceneManager");
            puzzles = sceneManager.GetComponent<PuzzlePieces>();
        }

        if (puzzles.GetNumCharactersUnlocked() >= numChars)
            lockType = LockType.LT_JUST_UNLOCKED;
    }
}
