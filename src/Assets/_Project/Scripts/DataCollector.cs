/*
 * Keeps per-session counts of pickups spawned and collected, plus three yes/no usage flags, in
 * static fields, so every instance and caller shares one set of totals. Each property setter also
 * raises a shared pending flag. OutputData sends each nonzero counter and each true flag as a
 * named event through FlurryAdapter.adapter, then resets every value and clears the pending flag.
 * Values keep adding up across calls until OutputData runs with the flag set and an adapter
 * present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataCollector : MonoBehaviour
{
    /// <summary>
    /// Pending flag shared by every setter; it is raised even when a setter writes zero or false,
    /// and only OutputData clears it.
    /// </summary>
    static bool _shouldOutput = false;

    /// <summary>
    /// An increment such as BoostsSpawned++ runs the getter and then the setter, so it both adds
    /// one and marks data as pending.
    /// </summary>
    public static uint BoostsSpawned
    {
        get { return boostsSpawned; }
        set { _shouldOutput = true; boostsSpawned = value; }
    }
    public static uint ComboBoostsSpawned
    {
        get { return comboBoostsSpawned; }
        set { _shouldOutput = true; comboBoostsSpawned = value; }
    }
    public static uint HugeCoinsSpawned
    {
        get { return hugeCoinsSpawned; }
        set { _shouldOutput = true; hugeCoinsSpawned = value; }
    }
    public static uint InvinciblesSpawned
    {
        get { return invinciblesSpawned; }
        set { _shouldOutput = true; invinciblesSpawned = value; }
    }
    public static uint MagnetsSpawned
    {
        get { return magnetsSpawned; }
        set { _shouldOutput = true; magnetsSpawned = value; }
    }
    public static uint SlowTimesSpawned
    {
        get { return slowTimesSpawned; }
        set { _shouldOutput = true; slowTimesSpawned = value; }
    }
    public static uint PuzzlePiecesSpawned
    {
        get { return puzzlePiecesSpawned; }
        set { _shouldOutput = true; puzzlePiecesSpawned = value; }
    }

    
    /// <summary>
    /// The collected counters match the spawn counters one to one and are reported under the same
    /// names, ending in "Collected" instead of "Spawned".
    /// </summary>
    public static uint BoostsCollected
    {
        get { return boostsCollected; }
        set { _shouldOutput = true; boostsCollected = value; }
    }
    public static uint ComboBoostsCollected
    {
        get { return comboBoostsCollected; }
        set { _shouldOutput = true;  comboBoostsCollected = value; }
    }
    public static uint HugeCoinsCollected
    {
        get { return hugeCoinsCollected; }
        set { _shouldOutput = true; hugeCoinsCollected = value; }
    }
    public static uint InvinciblesCollected
    {
        get { return invinciblesCollected; }
        set { _shouldOutput = true;  invinciblesCollected = value; }
    }
    public static uint MagnetsCollected
    {
        get { return magnetsCollected; }
        set { _shouldOutput = true; magnetsCollected = value; }
    }
    public static uint SlowTimesCollected
    {
        get { return slowTimesCollected; }
        set { _shouldOutput = true;  slowTimesCollected = value; }
    }
    public static uint PuzzlePiecesCollected
    {
        get { return puzzlePiecesCollected; }
        set { _shouldOutput = true;  puzzlePiecesCollected = value; }
    }

    /// <summary>
    /// These three flags are reported only when true; setting one back to false before output drops
    /// its event but still leaves data pending.
    /// </summary>
    public static bool StartBoostUsed
    {
        get { return startBoostUsed; }
        set { _shouldOutput = true;  startBoostUsed = value; }
    }
    public static bool StartSuperBoostUsed
    {
        get { return startSuperBoostUsed; }
        set { _shouldOutput = true;  startSuperBoostUsed = value; }
    }
    public static bool HardModeUsed
    {
        get { return hardModeUsed; }
        set { _shouldOutput = true;  hardModeUsed = value; }
    }

    // Spawns
    static uint boostsSpawned = 0;
    static uint comboBoostsSpawned = 0;
    static uint hugeCoinsSpawned = 0;
    static uint invinciblesSpawned = 0;
    static uint magnetsSpawned = 0;
    static uint slowTimesSpawned = 0;
    static uint puzzlePiecesSpawned = 0;
    
    // Collected
    static uint boostsCollected = 0;
    static uint comboBoostsCollected = 0;
    static uint hugeCoinsCollected = 0;
    static uint invinciblesCollected = 0;
    static uint magnetsCollected = 0;
    static uint slowTimesCollected = 0;
    static uint puzzlePiecesCollected = 0;

    // Miscellaneous
    static bool startBoostUsed = false;
    static bool startSuperBoostUsed = false;
    static bool hardModeUsed = false;

    

    /// <summary>
    /// With nothing pending, or with FlurryAdapter.adapter null, this returns and changes nothing,
    /// so the counts carry over to a later call.
    /// </summary>
    public static void OutputData()
    {
        if (_shouldOutput && FlurryAdapter.adapter != null)
        {
            // A single dictionary is reused for every counter event, and the "value" entry is
            // overwritten before each LogEvent call.
            Dictionary<String, String> dict = new Dictionary<string, string>();

            //---------SPAWNS-----------
            // Boosts
            if (boostsSpawned > 0)
            {
                // Add is used only on the fresh dictionary; the later blocks use the indexer,
                // which also creates the key if this block was skipped because the count was zero.
                dict.Add("value", boostsSpawned.ToString());
                FlurryAdapter.adapter.LogEvent("Boosts Spawned", dict);
            }
            // The reset sits outside the if, so every counter is zero after a full run whether or
            // not it was sent. For example, 3 boosts spawned sends "Boosts Spawned" with value
            // "3", and the next call sends nothing for it unless more have spawned.
            boostsSpawned = 0;

            // Combo Boosts
            if (comboBoostsSpawned > 0)
            {
                // Same pattern as above: report only a nonzero count, then zero it. Each event
                // name is fixed per counter, so a rename here changes the name the event is logged
                // under.
                dict["value"] = comboBoostsSpawned.ToString();
                FlurryAdapter.adapter.LogEvent("Combo Boosts Spawned", dict);
            }
            comboBoostsSpawned = 0;

            // Huge Coins
            if (hugeCoinsSpawned > 0)
            {
                dict["value"] = hugeCoinsSpawned.ToString();
                FlurryAdapter.adapter.LogEvent("Huge Coins Spawned", dict);
            }
            hugeCoinsSpawned = 0;

            // Invincibles
            if (invinciblesSpawned > 0)
            {
                dict["value"] = invinciblesSpawned.ToString();
                FlurryAdapter.adapter.LogEvent("Invincibles Spawned", dict);
            }
            invinciblesSpawned = 0;

            // Magnets
            if (magnetsSpawned > 0)
            {
                dict["value"] = magnetsSpawned.ToString();
                FlurryAdapter.adapter.LogEvent("Magnets Spawned", dict);
            }
            magnetsSpawned = 0;

            // Slow Times
            if (slowTimesSpawned > 0)
            {
                dict["value"] = slowTimesSpawned.ToString();
                FlurryAdapter.adapter.LogEvent("Slow Times Spawned", dict);
            }
            slowTimesSpawned = 0;

            // Puzzle Pieces
            if (puzzlePiecesSpawned > 0)
            {
                dict["value"] = puzzlePiecesSpawned.ToString();
                FlurryAdapter.adapter.LogEvent("Puzzle Pieces Spawned", dict);
            }
            // This is the last spawn counter; the collected counters below follow in the same
            // order.
            puzzlePiecesSpawned = 0;


            //-------------COLLECTED--------------
            // Boosts
            if (boostsCollected > 0)
            {
                dict["value"] = boostsCollected.ToString();
                FlurryAdapter.adapter.LogEvent("Boosts Collected", dict);
            }
            boostsCollected = 0;

            // Combo Boosts
            if (comboBoostsCollected > 0)
            {
                dict["value"] = comboBoostsCollected.ToString();
                FlurryAdapter.adapter.LogEvent("Combo Boosts Collected", dict);
            }
            comboBoostsCollected = 0;

            // Huge Coins
            if (hugeCoinsCollected > 0)
            {
                dict["value"] = hugeCoinsCollected.ToString();
                FlurryAdapter.adapter.LogEvent("Huge Coins Collected", dict);
            }
            hugeCoinsCollected = 0;

            // Invincibles
            if (invinciblesCollected > 0)
            {
                dict["value"] = invinciblesCollected.ToString();
                FlurryAdapter.adapter.LogEvent("Invincibles Collected", dict);
            }
            invinciblesCollected = 0;

            // Magnets
            if (magnetsCollected > 0)
            {
                dict["value"] = magnetsCollected.ToString();
                FlurryAdapter.adapter.LogEvent("Magnets Collected", dict);
            }
            magnetsCollected = 0;

            // Slow Times
            if (slowTimesCollected > 0)
            {
                dict["value"] = slowTimesCollected.ToString();
                FlurryAdapter.adapter.LogEvent("Slow Times Collected", dict);
            }
            slowTimesCollected = 0;

            // Puzzle Pieces
            if (puzzlePiecesCollected > 0)
            {
                dict["value"] = puzzlePiecesCollected.ToString();
                FlurryAdapter.adapter.LogEvent("Puzzle Pieces Collected", dict);
            }
            // After this line all fourteen counters have been sent if nonzero and reset to zero.
            puzzlePiecesCollected = 0;

            // Miscellaneous

            if (startBoostUsed == true)
            {
                // Flag events are logged by name alone, through the LogEvent overload that takes
                // no dictionary.
                FlurryAdapter.adapter.LogEvent("Start Boost Used");
            }
            // Like the counters, each flag is reset whether or not its event was sent, so a flag
            // set once is reported once.
            startBoostUsed = false;
            
            if (startSuperBoostUsed)
            {
                FlurryAdapter.adapter.LogEvent("Start Super Boost Used");
            }
            startSuperBoostUsed = false;

            if (hardModeUsed)
            {
                FlurryAdapter.adapter.LogEvent("Hard Mode Used");
            }
            hardModeUsed = false;

            // Cleared only at the end. If any LogEvent call throws before this point, the flag
            // stays set and the values not yet reset are kept for the next call.
            _shouldOutput = false;
        }
    }
}
