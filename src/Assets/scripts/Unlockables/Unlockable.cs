/*
 * Base achievement state with three stages, saved to PlayerPrefs under saveName. Subclass Test
 * methods move locked to just-unlocked, and WasJustUnlocked consumes that stage into unlocked.
 */
using UnityEngine;

public abstract class Unlockable : MonoBehaviour
{
    /// <summary>
    /// Saved as the int value (0, 1, 2), so reordering the members changes the meaning of stored
    /// data.
    /// </summary>
    protected enum LockType
    {
        LT_LOCKED,
        LT_JUST_UNLOCKED,
        LT_UNLOCKED
    }

    protected LockType lockType;
    public string unlockName;
    public string description;
    public string saveName;

    public string gameCenterId;
    public string gameCircleId;

    public bool IsUnlocked()
    {
        // Just-unlocked also counts as unlocked.
        return (lockType != LockType.LT_LOCKED);
    }

    /// <summary>
    /// With change false, this only reports the just-unlocked stage without consuming it.
    /// </summary>
    public bool WasJustUnlocked(bool change = true)
    {
        if (lockType == LockType.LT_JUST_UNLOCKED)
        {
            if (change)
                lockType = LockType.LT_UNLOCKED;
            return true;
        }
        return false;
    }

    public void Save()
    {
        // A just-unlocked state saved here is still pending after the next Load.
        PlayerPrefs.SetInt(saveName, (int)lockType);
    }

    public void Load()
    {
        // A missing key yields 0, which is LT_LOCKED.
        lockType = (LockType)PlayerPrefs.GetInt(saveName, 0);
    }

    public abstract void Test();
}
