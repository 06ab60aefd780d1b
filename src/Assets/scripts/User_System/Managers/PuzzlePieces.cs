/*
 * Holds puzzle-piece weights for each character and unlocks pieces through PlayerInfo, keyed by a
 * character's base puzzle string followed by a 1-based piece number. UnlockRandomPuzzlePiece makes
 * a weighted random pick and pulls the weights toward 1 as the puzzle upgrade rises.
 * UnlockPieceLater raises a counter of delayed unlocks and each random unlock lowers it. A
 * character counts as unlocked once all its pieces are held, except CHAR_PANDA, which always
 * counts as unlocked.
 */
using UnityEngine;
using System;

public class PuzzlePieces : MonoBehaviour
{
	/// <summary>
	/// Counts pieces owed for later. Reset throws the count away with a warning, and each random
	/// unlock lowers it by one without going below zero.
	/// </summary>
	uint delayedUnlocks = 0;
	
	/// <summary>
	/// These arrays are sized from PlayerInfo.Instance when the component is constructed, so that
	/// instance must already exist. Entry i is the relative chance of piece i+1.
	/// </summary>
	public float[] pandaPieceWeights = new float[PlayerInfo.Instance.PuzzlePiecesPerCharacter];
	public float[] raidenPieceWeights = new float[PlayerInfo.Instance.PuzzlePiecesPerCharacter];
	public float[] redneckPieceWeights = new float[PlayerInfo.Instance.PuzzlePiecesPerCharacter];
	public float[] turtlePieceWeights = new float[PlayerInfo.Instance.PuzzlePiecesPerCharacter];
	public float[] ninjaPieceWeights = new float[PlayerInfo.Instance.PuzzlePiecesPerCharacter];

	public void Reset()
	{
		if (0 < delayedUnlocks)
		{
			Debug.LogWarning("Resetting number of delayed unlocked puzzle pieces without processing them.");
		}
		
		delayedUnlocks = 0;
	}

	public void UnlockPieceLater()
	{
		delayedUnlocks++;
	}

	public uint GetNumPiecesToUnlock()
	{
		return delayedUnlocks;
	}
	
	// unlocks a random puzzle piece and returns it
	public PuzzlePieceInfo UnlockRandomPuzzlePiece()
	{
		float percentModifierFromUpgrade = 0;
		// Sets how far each weight moves toward 1. Level 1 or an unknown level keeps the set
		// weights, and level 5 makes every piece equally likely.
		switch (PlayerInfo.Instance.PuzzlePowerUpLevel)
		{
			case 1:
				percentModifierFromUpgrade = 0.0f;
				break;
				
			case 2:
				percentModifierFromUpgrade = 0.25f;
				break;
				
			case 3:
				percentModifierFromUpgrade = 0.5f;
				break;
				
			case 4:
				percentModifierFromUpgrade = 0.75f;
				break;
				
			case 5:
				percentModifierFromUpgrade = 1.0f;
				break;
				
			default:
				percentModifierFromUpgrade = 0.0f;
				break;
		}
		
		PuzzlePieceInfo piece;
		piece.character = string.Empty;
		piece.index = 0;
		
		float totalWeight = 0.0f;
		float randomNum;
		string chosenPiece = null;

		// Total the weights for all pieces
		for (CharacterEnum chr = CharacterEnum.CHAR_NINJA; chr < CharacterEnum.NUM_CHARS; chr++)
		{
			float[] pieceWeights = GetArray(chr);
			for (int i = 0; i < PlayerInfo.Instance.PuzzlePiecesPerCharacter; i++)
			{
				// Example: a weight of 0.2 at level 3 (t = 0.5) counts as 0.6.
				totalWeight += Mathf.Lerp(pieceWeights[i], 1.0f, percentModifierFromUpgrade);
			}
		}
		
		// Pick a random number within the total weight
		randomNum = UnityEngine.Random.Range(0.0f, totalWeight);

		// Do a weighted selection against the total weight from a random number
		for (CharacterEnum chr = CharacterEnum.CHAR_NINJA; 
		     chr < CharacterEnum.NUM_CHARS && null == chosenPiece;
		     chr++)
		{
			float[] pieceWeights = GetArray(chr);
			for (int i = 0; i < PlayerInfo.Instance.PuzzlePiecesPerCharacter && null == chosenPiece; i++)
			{
				// Walks the pieces in the same order as the totaling loop and subtracts each
				// effective weight until the remainder reaches 0. Example: with weights 1 and 3
				// (total 4) and a roll of 2.5, 1.5 is left after the first piece and -1.5 after
				// the second, so the second piece is chosen.
				randomNum -= Mathf.Lerp(pieceWeights[i], 1.0f, percentModifierFromUpgrade);
				
				if (0.0f >= randomNum)
				{
					piece.character = GetPuzzleBaseString(chr);
					piece.index = (i + 1);
					chosenPiece = GetPuzzleString(chr, i + 1);
					// The break leaves only the inner loop. The outer loop stops through its null
					// == chosenPiece test.
					break;
				}
			}
		}

		// A stored value of 1 means the piece is already held, so it is counted as a duplicate
		// before UnlockPuzzlePiece is called again.
		if (1 == PlayerInfo.Instance.GetPuzzlePiece(chosenPiece))
		{
			PlayerInfo.Instance.DuplicatePuzzlePiecesCollected++;
			
		}
		PlayerInfo.Instance.UnlockPuzzlePiece(chosenPiece);
	
		
		
		if (delayedUnlocks > 0)
		{
			delayedUnlocks--;
		}
		
		return piece;
	}
	
	// This will unlock all puzzle pieces of the character given in chr
	public void UnlockCharacter(CharacterEnum chr)
	{
		// return for the enum's default value
		if (chr == CharacterEnum.CHAR_NONE) return;
		
		for (int i = 1; i <= PlayerInfo.Instance.PuzzlePiecesPerCharacter; i++)
		{
			PlayerInfo.Instance.UnlockPuzzlePiece(GetPuzzleString(chr, i));
		}
	}
	
	// this returns the number of unlocked characters in the game
	public uint GetNumCharactersUnlocked()
	{
		uint numChars = 0;
		// Counts from CHAR_TURTLE to the end of the enum, so the characters included depend on the
		// enum's declaration order.
		for (CharacterEnum i = CharacterEnum.CHAR_TURTLE; i != CharacterEnum.NUM_CHARS; i++)
		{
			if (CharacterUnlocked(i))
			{
				numChars++;
			}
		}	
		return numChars;
	}
	
	// This will check if a specific character is unlocked
	public bool CharacterUnlocked(CharacterEnum chr)
	{
		if (chr == CharacterEnum.CHAR_PANDA)
		{
			return true;
		}
		else 
		{
			int countUnlocked = 0;
			// Every piece key must have a nonzero stored value. One missing piece leaves the
			// character locked.
			for (int i = 1; i <= PlayerInfo.Instance.PuzzlePiecesPerCharacter; i++)
			{
				if (PlayerInfo.Instance.GetPuzzlePiece(GetPuzzleString(chr, i)) != 0)
				{
					countUnlocked += 1;
				}
			}
			return (countUnlocked >= PlayerInfo.Instance.PuzzlePiecesPerCharacter);
		}
	}
	
	private float[] GetArray(CharacterEnum chr)
	{
		switch (chr)
		{
			case CharacterEnum.CHAR_PANDA:
				return pandaPieceWeights;
				
			case CharacterEnum.CHAR_RAIDEN:
				return raidenPieceWeights;
				
			case CharacterEnum.CHAR_REDNECK:
				return redneckPieceWeights;
				
			case CharacterEnum.CHAR_TURTLE:
				return turtlePieceWeights;
				
			case CharacterEnum.CHAR_NINJA:
				return ninjaPieceWeights;
		}
		
		return null;
	}
	
	private string GetPuzzleString(CharacterEnum chr, int index)
	{
		string puzzleString = string.Empty;
		
		switch (chr)
		{
		case CharacterEnum.CHAR_NINJA:
			// Appends the 1-based number to the base string, so piece 3 becomes the base followed
			// by "3". An unmatched character returns an empty string.
			puzzleString = PlayerInfo.Instance.NinjaPuzzle + index;
			break;
		case CharacterEnum.CHAR_PANDA:
			puzzleString = PlayerInfo.Instance.PandaPuzzle + index;
			break;
		case CharacterEnum.CHAR_RAIDEN:
			puzzleString = PlayerInfo.Instance.RaidenPuzzle + index;
			break;
		case CharacterEnum.CHAR_REDNECK:
			puzzleString = PlayerInfo.Instance.RedneckPuzzle + index;
			break;
		case CharacterEnum.CHAR_TURTLE:
			puzzleString = PlayerInfo.Instance.TurtlePuzzle + index;
			break;
		}
		
		return puzzleString;
	}
	
	private string GetPuzzleBaseString(CharacterEnum chr)
	{
		// Returns the key prefix without a piece number, or an empty string for an unmatched
		// character. UnlockRandomPuzzlePiece stores this value in piece.character.
		string puzzleString = string.Empty;

		switch (chr)
		{
		case CharacterEnum.CHAR_NINJA:
			puzzleString = PlayerInfo.Instance.NinjaPuzzle;
			break;
		case CharacterEnum.CHAR_PANDA:
			puzzleString = PlayerInfo.Instance.PandaPuzzle;
			break;
		case CharacterEnum.CHAR_RAIDEN:
			puzzleString = PlayerInfo.Instance.RaidenPuzzle;
			break;
		case CharacterEnum.CHAR_REDNECK:
			puzzleString = PlayerInfo.Instance.RedneckPuzzle;
			break;
		case CharacterEnum.CHAR_TURTLE:
			puzzleString = PlayerInfo.Instance.TurtlePuzzle;
			break;
		}

		return puzzleString;
	}
}
