/*
 * Keeps the player's profile, settings and play statistics in Unity's PlayerPrefs through a single
 * shared instance, with each property mapped to a fixed string key. No value is cached in a field:
 * every getter reads PlayerPrefs with a default used when the key is absent, and every setter
 * writes straight back, so all callers see the same data at once. Puzzle pieces are per-piece int
 * flags keyed by a character prefix plus a 1-based index, and the counting getters rebuild those
 * keys in a loop. The ShowTutorial and ShowComboIndicators setters skip unchanged values and
 * report real changes through FlurryAdapter before storing. Save flushes the store to disk.
 */
using UnityEngine;

/// <summary>
/// Sealed, with a private constructor and a static readonly instance at the end of the class, so
/// Instance is the only way to reach it and every caller shares one object.
/// </summary>
public sealed class PlayerInfo {
    
    /// <summary>
    /// The string values, not the field names, are the PlayerPrefs keys. Changing any value here
    /// leaves data already saved under the old key unreachable, and it silently returns the
    /// default.
    /// </summary>
    private string strPlayerCharacter = "PlayerCharacter";
    private string strSlowLevel = "SlowLevel";
    private string strPuzzlePowerUpLevel = "PuzzlePowerUpLevel";
    private string strMagnetLevel = "MagnetLevel";
    private string strInvincibleLevel = "InvincibleLevel";
    private string strBoostLevel = "BoostLevel";
    private string strBigCoinLevel = "BigCoinLevel";
    private string strMultiplierLevel = "MultiplierLevel";
    private string strStartBoost = "StartBoost";
    private string strSuperStart = "SuperStart";
    private string strRevive = "Revive";
    private string strSuperRevive = "SuperRevive";
    private string strHardMode = "HardMode";
    
    /// <summary>
    /// Read only by the ShowTutorial setter. While true, any real change to ShowTutorial is logged
    /// as "Played Through Tutorial" instead of as on or off. Nothing in this class resets it, so it
    /// stays set until a caller clears it.
    /// </summary>
    public bool flurryFinishTutorial = false;
    
    public int PlayerCharacter {
        // Defaults to -1 rather than 0, so a fresh profile with no stored choice can be told apart
        // from a stored value of 0.
        get { return PlayerPrefs.GetInt(strPlayerCharacter, -1); }
        set { PlayerPrefs.SetInt(strPlayerCharacter, value); }
    }
    
    public int SlowLevel {
        // The level properties from here to HardMode all default to 0 when their key has never
        // been written. Their setters accept any int without range checks.
        get { return PlayerPrefs.GetInt(strSlowLevel, 0); }
        set { PlayerPrefs.SetInt(strSlowLevel, value); }
    }
    
    public int PuzzlePowerUpLevel {
        get { return PlayerPrefs.GetInt(strPuzzlePowerUpLevel, 0); }
        set { PlayerPrefs.SetInt(strPuzzlePowerUpLevel, value); }
    }
    
    public int MagnetLevel {
        get { return PlayerPrefs.GetInt(strMagnetLevel, 0); }
        set { PlayerPrefs.SetInt(strMagnetLevel, value); }
    }
    
    public int InvincibleLevel {
        get { return PlayerPrefs.GetInt(strInvincibleLevel, 0); }
        set { PlayerPrefs.SetInt(strInvincibleLevel, value); }
    }
    
    public int BoostLevel {
        get { return PlayerPrefs.GetInt(strBoostLevel, 0); }
        set { PlayerPrefs.SetInt(strBoostLevel, value); }
    }
    
    public int BigCoinLevel {
        get { return PlayerPrefs.GetInt(strBigCoinLevel, 0); }
        set { PlayerPrefs.SetInt(strBigCoinLevel, value); }
    }
    
    public int MultiplierLevel {
        get { return PlayerPrefs.GetInt(strMultiplierLevel, 0); }
        set { PlayerPrefs.SetInt(strMultiplierLevel, value); }
    }
    
    /// <summary>
    /// Stored as a plain int count or flag. Callers do the arithmetic themselves, for example
    /// StartBoost = StartBoost - 1, which is two separate PlayerPrefs calls.
    /// </summary>
    public int StartBoost {
        get { return PlayerPrefs.GetInt(strStartBoost, 0); }
        set { PlayerPrefs.SetInt(strStartBoost, value); }
    }
    
    public int SuperStart {
        get { return PlayerPrefs.GetInt(strSuperStart, 0); }
        set { PlayerPrefs.SetInt(strSuperStart, value); }
    }
    
    public int Revive {
        get { return PlayerPrefs.GetInt(strRevive, 0); }
        set { PlayerPrefs.SetInt(strRevive, value); }
    }
    
    public int SuperRevive {
        get { return PlayerPrefs.GetInt(strSuperRevive, 0); }
        set { PlayerPrefs.SetInt(strSuperRevive, value); }
    }
    
    /// <summary>
    /// HardMode is an int rather than a bool because PlayerPrefs has no bool type. Its default is
    /// 0.
    /// </summary>
    public int HardMode {
        get { return PlayerPrefs.GetInt(strHardMode, 0); }
        set { PlayerPrefs.SetInt(strHardMode, value); }
    }
    
    //Puzzle Pieces
    private string strPandaPuzzle = "PandaPuzzle";
    /// <summary>
    /// These five prefixes are joined with an index by string concatenation in the counting
    /// getters. For example, "PandaPuzzle" + 3 gives "PandaPuzzle3", the same key as
    /// strPandaPuzzle3, so the prefix and the numbered keys must stay in that exact form.
    /// </summary>
    private string strRedneckPuzzle = "RedneckPuzzle";
    private string strRaidenPuzzle = "RaidenPuzzle";
    private string strTurtlePuzzle = "TurtlePuzzle";
    private string strNinjaPuzzle = "NinjaPuzzle";
    
    /// <summary>
    /// Upper bound, inclusive, of the 1-based loops in the Num...PuzzlePiecesUnlocked getters.
    /// Raising it to 10 would make them read "PandaPuzzle10", a key no property here writes, which
    /// would always read 0 and count as locked.
    /// </summary>
    private int intPuzzlePiecesPerChar = 9;
    
    //Panda Puzzle Pieces
    private string strPandaPuzzle1 = "PandaPuzzle1";
    /// <summary>
    /// Each character has exactly nine numbered keys, 1 to 9, matching intPuzzlePiecesPerChar. The
    /// loops reach the same keys without these fields by concatenating prefix and index.
    /// </summary>
    private string strPandaPuzzle2 = "PandaPuzzle2";
    private string strPandaPuzzle3 = "PandaPuzzle3";
    private string strPandaPuzzle4 = "PandaPuzzle4";
    private string strPandaPuzzle5 = "PandaPuzzle5";
    private string strPandaPuzzle6 = "PandaPuzzle6";
    private string strPandaPuzzle7 = "PandaPuzzle7";
    private string strPandaPuzzle8 = "PandaPuzzle8";
    private string strPandaPuzzle9 = "PandaPuzzle9";
    
    //Redneck Puzzle Pieces
    private string strRedneckPuzzle1 = "RedneckPuzzle1";
    private string strRedneckPuzzle2 = "RedneckPuzzle2";
    private string strRedneckPuzzle3 = "RedneckPuzzle3";
    private string strRedneckPuzzle4 = "RedneckPuzzle4";
    private string strRedneckPuzzle5 = "RedneckPuzzle5";
    private string strRedneckPuzzle6 = "RedneckPuzzle6";
    private string strRedneckPuzzle7 = "RedneckPuzzle7";
    private string strRedneckPuzzle8 = "RedneckPuzzle8";
    private string strRedneckPuzzle9 = "RedneckPuzzle9";
    
    //Raiden Puzzle Pieces
    private string strRaidenPuzzle1 = "RaidenPuzzle1";
    private string strRaidenPuzzle2 = "RaidenPuzzle2";
    private string strRaidenPuzzle3 = "RaidenPuzzle3";
    private string strRaidenPuzzle4 = "RaidenPuzzle4";
    private string strRaidenPuzzle5 = "RaidenPuzzle5";
    private string strRaidenPuzzle6 = "RaidenPuzzle6";
    private string strRaidenPuzzle7 = "RaidenPuzzle7";
    private string strRaidenPuzzle8 = "RaidenPuzzle8";
    private string strRaidenPuzzle9 = "RaidenPuzzle9";
    
    //Turtle Puzzle Pieces
    private string strTurtlePuzzle1 = "TurtlePuzzle1";
    private string strTurtlePuzzle2 = "TurtlePuzzle2";
    private string strTurtlePuzzle3 = "TurtlePuzzle3";
    private string strTurtlePuzzle4 = "TurtlePuzzle4";
    private string strTurtlePuzzle5 = "TurtlePuzzle5";
    private string strTurtlePuzzle6 = "TurtlePuzzle6";
    private string strTurtlePuzzle7 = "TurtlePuzzle7";
    private string strTurtlePuzzle8 = "TurtlePuzzle8";
    private string strTurtlePuzzle9 = "TurtlePuzzle9";
    
    //Ninja Puzzle Pieces
    private string strNinjaPuzzle1 = "NinjaPuzzle1";
    private string strNinjaPuzzle2 = "NinjaPuzzle2";
    private string strNinjaPuzzle3 = "NinjaPuzzle3";
    private string strNinjaPuzzle4 = "NinjaPuzzle4";
    private string strNinjaPuzzle5 = "NinjaPuzzle5";
    private string strNinjaPuzzle6 = "NinjaPuzzle6";
    private string strNinjaPuzzle7 = "NinjaPuzzle7";
    private string strNinjaPuzzle8 = "NinjaPuzzle8";
    private string strNinjaPuzzle9 = "NinjaPuzzle9";
    
    /// <summary>
    /// The empty setter discards any assignment, so the prefix is effectively read-only. Writing
    /// PandaPuzzle = "x" compiles but changes nothing.
    /// </summary>
    public string PandaPuzzle {
        get { return strPandaPuzzle; }
        set { }
    }
    
    public string RedneckPuzzle {
        get { return strRedneckPuzzle; }
        set { }
    }
    
    public string RaidenPuzzle {
        get { return strRaidenPuzzle; }
        set { }
    }
    
    public string TurtlePuzzle {
        get { return strTurtlePuzzle; }
        set { }
    }
    
    public string NinjaPuzzle {
        get { return strNinjaPuzzle; }
        set { }
    }
    
    /// <summary>
    /// Also has an empty setter: the count stays 9 whatever is assigned, which keeps the loop bound
    /// fixed.
    /// </summary>
    public int PuzzlePiecesPerCharacter {
        get { return intPuzzlePiecesPerChar; }
        set { }
    }
    
    public int PandaPuzzle1 {
        // Piece flags default to 0, meaning not unlocked. The counting getters treat any nonzero
        // value as unlocked, and UnlockPuzzlePiece stores 1.
        get { return PlayerPrefs.GetInt(strPandaPuzzle1, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle1, value); }
    }
    
    public int PandaPuzzle2 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle2, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle2, value); }
    }
    
    public int PandaPuzzle3 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle3, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle3, value); }
    }
    
    public int PandaPuzzle4 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle4, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle4, value); }
    }
    
    public int PandaPuzzle5 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle5, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle5, value); }
    }
    
    public int PandaPuzzle6 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle6, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle6, value); }
    }
    
    public int PandaPuzzle7 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle7, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle7, value); }
    }
    
    public int PandaPuzzle8 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle8, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle8, value); }
    }
    
    public int PandaPuzzle9 {
        get { return PlayerPrefs.GetInt(strPandaPuzzle9, 0); }
        set { PlayerPrefs.SetInt(strPandaPuzzle9, value); }
    }
    
    /// <summary>
    /// Same per-piece flag pattern as the Panda pieces, under the "RedneckPuzzle" prefix.
    /// </summary>
    public int RedneckPuzzle1 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle1, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle1, value); }
    }
    
    public int RedneckPuzzle2 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle2, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle2, value); }
    }
    
    public int RedneckPuzzle3 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle3, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle3, value); }
    }
    
    public int RedneckPuzzle4 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle4, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle4, value); }
    }
    
    public int RedneckPuzzle5 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle5, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle5, value); }
    }
    
    public int RedneckPuzzle6 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle6, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle6, value); }
    }
    
    public int RedneckPuzzle7 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle7, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle7, value); }
    }
    
    public int RedneckPuzzle8 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle8, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle8, value); }
    }
    
    public int RedneckPuzzle9 {
        get { return PlayerPrefs.GetInt(strRedneckPuzzle9, 0); }
        set { PlayerPrefs.SetInt(strRedneckPuzzle9, value); }
    }
    
    /// <summary>
    /// Same per-piece flag pattern under the "RaidenPuzzle" prefix.
    /// </summary>
    public int RaidenPuzzle1 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle1, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle1, value); }
    }
    
    public int RaidenPuzzle2 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle2, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle2, value); }
    }
    
    public int RaidenPuzzle3 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle3, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle3, value); }
    }
    
    public int RaidenPuzzle4 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle4, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle4, value); }
    }
    
    public int RaidenPuzzle5 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle5, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle5, value); }
    }
    
    public int RaidenPuzzle6 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle6, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle6, value); }
    }
    
    public int RaidenPuzzle7 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle7, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle7, value); }
    }
    
    public int RaidenPuzzle8 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle8, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle8, value); }
    }
    
    public int RaidenPuzzle9 {
        get { return PlayerPrefs.GetInt(strRaidenPuzzle9, 0); }
        set { PlayerPrefs.SetInt(strRaidenPuzzle9, value); }
    }
    
    /// <summary>
    /// Same per-piece flag pattern under the "TurtlePuzzle" prefix.
    /// </summary>
    public int TurtlePuzzle1 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle1, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle1, value); }
    }
    
    public int TurtlePuzzle2 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle2, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle2, value); }
    }
    
    public int TurtlePuzzle3 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle3, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle3, value); }
    }
    
    public int TurtlePuzzle4 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle4, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle4, value); }
    }
    
    public int TurtlePuzzle5 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle5, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle5, value); }
    }
    
    public int TurtlePuzzle6 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle6, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle6, value); }
    }
    
    public int TurtlePuzzle7 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle7, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle7, value); }
    }
    
    public int TurtlePuzzle8 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle8, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle8, value); }
    }
    
    public int TurtlePuzzle9 {
        get { return PlayerPrefs.GetInt(strTurtlePuzzle9, 0); }
        set { PlayerPrefs.SetInt(strTurtlePuzzle9, value); }
    }
    
    /// <summary>
    /// Same per-piece flag pattern under the "NinjaPuzzle" prefix. These keys are reachable through
    /// these properties and through GetPuzzlePiece with a built key.
    /// </summary>
    public int NinjaPuzzle1 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle1, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle1, value); }
    }
    
    public int NinjaPuzzle2 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle2, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle2, value); }
    }
    
    public int NinjaPuzzle3 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle3, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle3, value); }
    }
    
    public int NinjaPuzzle4 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle4, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle4, value); }
    }
    
    public int NinjaPuzzle5 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle5, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle5, value); }
    }
    
    public int NinjaPuzzle6 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle6, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle6, value); }
    }
    
    public int NinjaPuzzle7 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle7, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle7, value); }
    }
    
    public int NinjaPuzzle8 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle8, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle8, value); }
    }
    
    public int NinjaPuzzle9 {
        get { return PlayerPrefs.GetInt(strNinjaPuzzle9, 0); }
        set { PlayerPrefs.SetInt(strNinjaPuzzle9, value); }
    }
    
    
    /// <summary>
    /// CurrentCoins and TotalCoins are separate keys. A setter on one never updates the other, so
    /// any link between them has to be kept by the caller.
    /// </summary>
    private string strCurrentCoins = "CurrentCoins";
    private string strTotalCoins = "TotalCoins";
    
    /// <summary>
    /// Best values are overwritten by whatever is assigned. No comparison with the old value
    /// happens here, so the caller must check that a new result is higher before setting it.
    /// </summary>
    private string strBestScore = "BestScore";
    private string strBestDistance = "BestDistance";
    
    private string strShowTutorial = "ShowTutorial";
    private string strShowComboIndicators = "ShowComboIndicators";
    
    public int CurrentCoins {
        get { return PlayerPrefs.GetInt(strCurrentCoins, 0); }
        set { PlayerPrefs.SetInt(strCurrentCoins, value); }
    }
    
    public int TotalCoins {
        get { return PlayerPrefs.GetInt(strTotalCoins, 0); }
        set { PlayerPrefs.SetInt(strTotalCoins, value); }
    }
    
    public int BestScore {
        get { return PlayerPrefs.GetInt(strBestScore, 0); }
        set { PlayerPrefs.SetInt(strBestScore, value); }
    }
    
    public int BestDistance {
        get { return PlayerPrefs.GetInt(strBestDistance, 0); }
        set { PlayerPrefs.SetInt(strBestDistance, value); }
    }
    
    public int ShowTutorial {
        // Defaults to 1, so a profile that never stored this setting shows the tutorial.
        get { return PlayerPrefs.GetInt(strShowTutorial, 1); }
        set {
			// The old value is read with the same default of 1 as the getter. On a fresh profile,
			// assigning 1 therefore returns early, with no analytics event and no key written.
			int oldValue = PlayerPrefs.GetInt(strShowTutorial, 1);
			if (value == oldValue)
				return;
            // Analytics is optional: when no adapter exists, the event is skipped but the new
            // value is still stored below.
            if (FlurryAdapter.adapter != null) {
				// This check comes first, so while flurryFinishTutorial is true the event does not
				// depend on value. A change from 1 to 0 and from 0 to 1 are both reported as a
				// played-through tutorial.
				if (flurryFinishTutorial) {
					FlurryAdapter.adapter.LogEvent("Played Through Tutorial");
				}
				else if (value == 1) {
					FlurryAdapter.adapter.LogEvent("Tutorial Turned On");
				}
				else {
					FlurryAdapter.adapter.LogEvent("Tutorial Turned Off");
				}
            }
            // The write happens only after the early return and the logging. An unchanged
            // assignment leaves PlayerPrefs untouched, and a changed one is stored whether or not
            // logging ran.
            PlayerPrefs.SetInt(strShowTutorial, value); }
    }
    
    public int ShowComboIndicators {
        // Defaults to 1, so combo indicators are on for a profile that never stored this setting.
        get { return PlayerPrefs.GetInt(strShowComboIndicators, 1); }
        set  {
			// Same guard as ShowTutorial: assigning the current or default value logs nothing and
			// writes nothing.
			int oldValue = PlayerPrefs.GetInt(strShowComboIndicators, 1);
			if (value == oldValue)
				return;
			if (FlurryAdapter.adapter != null) {
	            // Only 1 logs "Turned On". Every other new value logs "Turned Off", and it is
	            // stored unchanged below.
	            if (value == 1) {
					FlurryAdapter.adapter.LogEvent("Combo Indicators Turned On");
				}
				else {
					FlurryAdapter.adapter.LogEvent("Combo Indicators Turned Off");
				}
			}
			// Stored after the optional logging, so the setting persists even when
			// FlurryAdapter.adapter is null.
			PlayerPrefs.SetInt(strShowComboIndicators, value); }
    }
    
    /// <summary>
    /// Read-only count, with no setter. It is recomputed on every access by looping over nine
    /// PlayerPrefs reads.
    /// </summary>
    public int NumPandaPuzzlePiecesUnlocked {
        
        get { 
            int totalUnlocked = 0;
            // The loop is 1-based and inclusive to match the key suffixes 1 to 9. Starting at 0
            // would read "PandaPuzzle0" and miss "PandaPuzzle9".
            for (int i = 1; i <= PuzzlePiecesPerCharacter; i++) {
                // strPandaPuzzle + i builds the key, for example "PandaPuzzle" + 4 gives
                // "PandaPuzzle4". A nonzero flag counts as unlocked: with pieces 2 and 7 set to 1
                // and the rest absent, the result is 2.
                if (GetPuzzlePiece(strPandaPuzzle + i) != 0) {
                    totalUnlocked++;
                }
            }
            // The result ranges from 0 to PuzzlePiecesPerCharacter, which is 9.
            return totalUnlocked;
        }
    }
    
    /// <summary>
    /// Same loop and nonzero rule as the Panda count, over the keys "RedneckPuzzle1" to
    /// "RedneckPuzzle9".
    /// </summary>
    public int NumRedneckPuzzlePiecesUnlocked {
        
        get { 
            int totalUnlocked = 0;
            for (int i = 1; i <= PuzzlePiecesPerCharacter; i++) {
                if (GetPuzzlePiece(strRedneckPuzzle + i) != 0) {
                    totalUnlocked++;
                }
            }
            return totalUnlocked;
        }
    }
    
    /// <summary>
    /// Same loop and nonzero rule, over the keys "RaidenPuzzle1" to "RaidenPuzzle9".
    /// </summary>
    public int NumRaidenPuzzlePiecesUnlocked {
        
        get { 
            int totalUnlocked = 0;
            for (int i = 1; i <= PuzzlePiecesPerCharacter; i++) {
                if (GetPuzzlePiece(strRaidenPuzzle + i) != 0) {
                    totalUnlocked++;
                }
            }
            return totalUnlocked;
        }
    }
    
    /// <summary>
    /// Same loop and nonzero rule, over the keys "TurtlePuzzle1" to "TurtlePuzzle9".
    /// </summary>
    public int NumTurtlePuzzlePiecesUnlocked {
        
        get { 
            int totalUnlocked = 0;
            for (int i = 1; i <= PuzzlePiecesPerCharacter; i++) {
                if (GetPuzzlePiece(strTurtlePuzzle + i) != 0) {
                    totalUnlocked++;
                }
            }
            return totalUnlocked;
        }
    }
    
    public int NumPuzzlePiecesUnlocked {
        // Adds the four per-character counts for Panda, Redneck, Raiden and Turtle, so the result
        // ranges from 0 to 36. Each access costs 36 PlayerPrefs reads.
        get { return NumPandaPuzzlePiecesUnlocked + NumRedneckPuzzlePiecesUnlocked + 
                NumRaidenPuzzlePiecesUnlocked + NumTurtlePuzzlePiecesUnlocked; }
    }
    
    /// <summary>
    /// Takes a full key such as "RaidenPuzzle5", not an index, and does no validation. Any key that
    /// was never written, including a misspelled one, returns 0, the same as a locked piece.
    /// </summary>
    public int GetPuzzlePiece(string id) {
        return PlayerPrefs.GetInt(id, 0);
    }
    
    public void UnlockPuzzlePiece(string id) {
        // Always writes 1, so unlocking a piece twice leaves the same state. It does not check the
        // old value or update PuzzlePiecesCollected or DuplicatePuzzlePiecesCollected, so those
        // counters are the caller's job.
        PlayerPrefs.SetInt(id, 1);
    }
    
    //Distance Last Played
    private string strTotalDistance = "TotalDistance";
    /// <summary>
    /// Keys for run and per-run statistics follow. Each is a plain int or float that the caller
    /// reads, changes and writes back.
    /// </summary>
    private string strNumberOfRuns = "NumberOfRuns";
    private string strShortestDistance = "ShortestDistance";
    
    //Moves Last Played
    private string strNumJumps = "NumJumps";
    private string strNumRolls = "NumRolls";
    
    //Combo Changes
    private string strComboIncrease = "ComboIncrease";
    private string strComboDecrease = "ComboDecrease";
    
    //Puzzle Pieces Collected
    private string strPuzzlePiecesCollected = "PuzzlePiecesCollected";
    private string strDuplicatePuzzlePiecesCollected = "DuplicatePuzzlePiecesCollected";
    
    //Power Ups Collected
    private string strPowerUpsCollected = "PowerUpsCollected";
    
    //Time Slowed
    private string strTotalTimeSlowed = "TotalTimeSlowed";
    
    //Deaths Last Played
    private string strDeadCount = "DeadCount";
    private string strDeadByDummyCount = "DeadByDummyCount";
    private string strDeadByFalling = "DeadByFalling";
    private string strDeadByNotDodging = "DeadByNotDodging";
    
    //Dodged Throws Last Played
    private string strOKCount = "OKCount";
    private string strGoodCount = "GoodCount";
    private string strGreatCount = "GreatCount";
    
    //Coins Collected Last Played
    private string strGoldCoinsCollectedCount = "GoldCoinsCollectedCount";
    private string strSilverCoinsCollectedCount = "SilverCoinsCollectedCount";
    private string strBronzeCoinsCollectedCount = "BronzeCoinsCollectedCount";
    private string strCoinsSpentCount = "CoinsSpentCount";
    
    //Gold Money Spend in Game
    private string strTotalGoldBought = "TotalGoldBought";
    
    //Ads Locked
    private string strAdsLocked = "AdsLocked";
    
    //Tuning
    private string strMusicVolume = "MusicVolumeLevel";
    private string strEffectsVolume = "EffectsVolumeLevel";
    private string strTiltSensitivity = "TiltSensitivity";

	/// <summary>
	/// Key for the UsingGREE flag, stored as an int.
	/// </summary>
	private string strUsingGREE = "UsingGREE";

    //Distance Played
    public int TotalDistance {
        // Running total written as given. A very large total would overflow int before reaching
        // PlayerPrefs, so callers adding to it carry that limit.
        get { return PlayerPrefs.GetInt(strTotalDistance, 0); }
        set { PlayerPrefs.SetInt(strTotalDistance, value); }
    }
    
    public int NumberOfRuns {
        get { return PlayerPrefs.GetInt(strNumberOfRuns, 0); }
        set { PlayerPrefs.SetInt(strNumberOfRuns, value); }
    }
    
    public int ShortestDistance {
        // Defaults to -1 while no value is stored, which lets a caller tell "nothing recorded yet"
        // apart from a real distance of 0 before comparing against a new run.
        get { return PlayerPrefs.GetInt(strShortestDistance, -1); }
        set { PlayerPrefs.SetInt(strShortestDistance, value); }
    }
    
    //Jump/Roll Count
    public int NumJumps {
        get { return PlayerPrefs.GetInt(strNumJumps, 0); }
        set { PlayerPrefs.SetInt(strNumJumps, value); }
    }
    
    public int NumRolls {
        get { return PlayerPrefs.GetInt(strNumRolls, 0); }
        set { PlayerPrefs.SetInt(strNumRolls, value); }
    }
    
    //Combo Changes
    public int ComboIncrease {
        // ComboIncrease and ComboDecrease are kept as two separate counters rather than one net
        // value.
        get { return PlayerPrefs.GetInt(strComboIncrease, 0); }
        set { PlayerPrefs.SetInt(strComboIncrease, value); }
    }
    
    public int ComboDecrease {
        get { return PlayerPrefs.GetInt(strComboDecrease, 0); }
        set { PlayerPrefs.SetInt(strComboDecrease, value); }
    }

    //Puzzle piece collected
    public int PuzzlePiecesCollected {
        // Only a plain counter: changing it does not unlock any piece flag, and unlocking a piece
        // does not change it.
        get { return PlayerPrefs.GetInt(strPuzzlePiecesCollected, 0); }
        set { PlayerPrefs.SetInt(strPuzzlePiecesCollected, value); }
    }
    
    public int DuplicatePuzzlePiecesCollected {
        get { return PlayerPrefs.GetInt(strDuplicatePuzzlePiecesCollected, 0); }
        set { PlayerPrefs.SetInt(strDuplicatePuzzlePiecesCollected, value); }
    }
    
    //Power Ups Collected
    public int PowerUpsCollected {
        get { return PlayerPrefs.GetInt(strPowerUpsCollected, 0); }
        set { PlayerPrefs.SetInt(strPowerUpsCollected, value); }
    }
    
    //Time Slowed
    public float TotalTimeSlowed {
        // Stored with PlayerPrefs.GetFloat and SetFloat, unlike the int counters, so fractional
        // amounts are kept. It defaults to 0.0f.
        get { return PlayerPrefs.GetFloat(strTotalTimeSlowed, 0.0f); }
        set { PlayerPrefs.SetFloat(strTotalTimeSlowed, value); }
    }
    
    //Dead Count
    public int DeadCount {
        // DeadCount is independent of the three cause-specific counters below. Nothing here keeps
        // it equal to their sum.
        get { return PlayerPrefs.GetInt(strDeadCount, 0); }
        set { PlayerPrefs.SetInt(strDeadCount, value); }
    }
    
    public int DeadByDummyCount {
        get { return PlayerPrefs.GetInt(strDeadByDummyCount, 0); }
        set { PlayerPrefs.SetInt(strDeadByDummyCount, value); }
    }
    
    public int DeadByFalling {
        get { return PlayerPrefs.GetInt(strDeadByFalling, 0); }
        set { PlayerPrefs.SetInt(strDeadByFalling, value); }
    }
    
    public int DeadByNotDodging {
        get { return PlayerPrefs.GetInt(strDeadByNotDodging, 0); }
        set { PlayerPrefs.SetInt(strDeadByNotDodging, value); }
    }
    
    //Dodge Throws last played
    public int OKCount {
        // OKCount, GoodCount and GreatCount are three separate int keys, each defaulting to 0.
        get { return PlayerPrefs.GetInt(strOKCount, 0); }
        set { PlayerPrefs.SetInt(strOKCount, value); }
    }
    
    public int GoodCount {
        get { return PlayerPrefs.GetInt(strGoodCount, 0); }
        set { PlayerPrefs.SetInt(strGoodCount, value); }
    }
    
    public int GreatCount {
        get { return PlayerPrefs.GetInt(strGreatCount, 0); }
        set { PlayerPrefs.SetInt(strGreatCount, value); }
    }
    
    //Coins last played
    public int GoldCoinsCollectedCount {
        // The gold, silver and bronze counters and CoinsSpentCount are separate from CurrentCoins
        // and TotalCoins. Setting one does not adjust the others.
        get { return PlayerPrefs.GetInt(strGoldCoinsCollectedCount, 0); }
        set { PlayerPrefs.SetInt(strGoldCoinsCollectedCount, value); }
    }
    
    public int SilverCoinsCollectedCount {
        get { return PlayerPrefs.GetInt(strSilverCoinsCollectedCount, 0); }
        set { PlayerPrefs.SetInt(strSilverCoinsCollectedCount, value); }
    }
    
    public int BronzeCoinsCollectedCount {
        get { return PlayerPrefs.GetInt(strBronzeCoinsCollectedCount, 0); }
        set { PlayerPrefs.SetInt(strBronzeCoinsCollectedCount, value); }
    }
    
    public int CoinsSpentCount {
        get { return PlayerPrefs.GetInt(strCoinsSpentCount, 0); }
        set { PlayerPrefs.SetInt(strCoinsSpentCount, value); }
    }
    
    //Gold Money spent in game
    public int TotalGoldBought {
        // Int counter that defaults to 0 like the other statistics.
        get { return PlayerPrefs.GetInt(strTotalGoldBought, 0); }
        set { PlayerPrefs.SetInt(strTotalGoldBought, value); }
    }
    
    //Ads Locked
    public int AdsLocked {
        // Stored as an int with default 0, so a profile that never wrote the key reads as 0.
        get { return PlayerPrefs.GetInt(strAdsLocked, 0); }
        set { PlayerPrefs.SetInt(strAdsLocked, value); }
    }
    
    //Tuning
    public float MusicVolumeLevel {
        // Defaults to 0.5f when unset, and the same default is used for effects volume and tilt
        // sensitivity. Setters store any float as given, with no clamping.
        get { return PlayerPrefs.GetFloat(strMusicVolume, 0.5f); }
        set { PlayerPrefs.SetFloat(strMusicVolume, value); }
    }
    
    public float EffectsVolumeLevel {
        get { return PlayerPrefs.GetFloat(strEffectsVolume, 0.5f); }
        set { PlayerPrefs.SetFloat(strEffectsVolume, value); }
    }
    
    public float TiltSensitivity {
        get { return PlayerPrefs.GetFloat(strTiltSensitivity, 0.5f); }
        set { PlayerPrefs.SetFloat(strTiltSensitivity, value); }
    }

	public int UsingGREE {
		// Int flag with default 0.
		get { return PlayerPrefs.GetInt(strUsingGREE, 0); }
		set { PlayerPrefs.SetInt(strUsingGREE, value); }
	}

    /// <summary>
    /// Created by the static field initializer when the type is first used, which the runtime does
    /// once, so all callers get this same object.
    /// </summary>
    private static readonly PlayerInfo instance = new PlayerInfo();
    
    //Data Utils
    private PlayerInfo() {
    }
    
    /// <summary>
    /// Returns the single shared instance. All state lives in PlayerPrefs, so the object itself
    /// holds only key strings and the flurryFinishTutorial flag.
    /// </summary>
    public static PlayerInfo Instance {
        
        get {
            return instance;
        }
            
    }
    
    /// <summary>
    /// Calls PlayerPrefs.Save, which writes every modified preference to disk, including keys not
    /// defined in this class. Setters never call it themselves, so until Save runs or Unity saves
    /// on a normal quit, a crash can lose recent changes.
    /// </summary>
    public void Save() {
        PlayerPrefs.Save();
    }
}
