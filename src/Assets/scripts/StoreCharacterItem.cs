/*
 * Shows one character in the store: its name, its icon, how many puzzle pieces are collected out
 * of PuzzlePiecesPerCharacter, and a price. Clicking selects the character through the Store once
 * every piece is held; otherwise it opens the Store's puzzle view for that character. Each frame,
 * the Selected label is shown when the item's name matches the player's current character. A
 * character is identified only by its display name, so the same five names must match in Update,
 * SelectCharacter and UpdateInfo. SetItem has to run before pieces and cost hold real values.
 */
using UnityEngine;

public class StoreCharacterItem : MonoBehaviour
{
	public StoreCharacter item;

	public GameObject Store;
	public GameObject Name;
	public GameObject Icon;
	public GameObject Selected;
	public GameObject PuzzlePieces;
	public GameObject Arrow;
	public GameObject Cost;

	private int pieces;
	/// <summary>
	/// Stays -1 until UpdateInfo copies item.Cost.
	/// </summary>
	private int cost = -1;

	// Use this for initialization
	void Start ()
	{
				
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The selection check is skipped until an item with a name has been set.
		if ( item.Name == null )
		{
			return;
		}

		// Each name pairs with one CharacterEnum value, and any other name hides the label.
		if ( item.Name == "Tsuyoshi" && PlayerInfo.Instance.PlayerCharacter == (int)CharacterEnum.CHAR_NINJA )
		{
			Selected.GetComponent<UILabel> ().enabled = true;
		} else if ( item.Name == "Mr. Pong" && PlayerInfo.Instance.PlayerCharacter == (int)CharacterEnum.CHAR_PANDA )
		{
			Selected.GetComponent<UILabel> ().enabled = true;
		} else if ( item.Name == "Wild Bill" && PlayerInfo.Instance.PlayerCharacter == (int)CharacterEnum.CHAR_REDNECK )
		{
			Selected.GetComponent<UILabel> ().enabled = true;
		} else if ( item.Name == "The Ancient" && PlayerInfo.Instance.PlayerCharacter == (int)CharacterEnum.CHAR_RAIDEN )
		{
			Selected.GetComponent<UILabel> ().enabled = true;
		} else if ( item.Name == "Tiziano" && PlayerInfo.Instance.PlayerCharacter == (int)CharacterEnum.CHAR_TURTLE )
		{
			Selected.GetComponent<UILabel> ().enabled = true;
		} else
		{
			Selected.GetComponent<UILabel> ().enabled = false;
		}

	}

	void SetItem ( StoreCharacter character )
	{
		item = character;

		UpdateInfo ();
	}

	void OnClick ()
	{
		// pieces is filled only by UpdateInfo, so a click before SetItem sees 0 and opens the
		// puzzle view.
		if ( pieces >= PlayerInfo.Instance.PuzzlePiecesPerCharacter )
		{
			SelectCharacter ();
		} else
		{
			PuzzleView ();
		}
	}

	void Confirm ()
	{

	}

	void Cancel ()
	{
		
	}

	/// <summary>
	/// A name with no matching branch selects nothing.
	/// </summary>
	void SelectCharacter ()
	{
		if ( item.Name == "Tsuyoshi" )
		{
			Store.GetComponent<Store>().SelectCharacter ( CharacterEnum.CHAR_NINJA );
		} else if ( item.Name == "Mr. Pong" )
		{
			Store.GetComponent<Store>().SelectCharacter ( CharacterEnum.CHAR_PANDA );
		} else if ( item.Name == "Wild Bill" )
		{
			Store.GetComponent<Store>().SelectCharacter ( CharacterEnum.CHAR_REDNECK );
		} else if ( item.Name == "The Ancient" )
		{
			Store.GetComponent<Store>().SelectCharacter ( CharacterEnum.CHAR_RAIDEN );
		} else if ( item.Name == "Tiziano" )
		{
			Store.GetComponent<Store>().SelectCharacter ( CharacterEnum.CHAR_TURTLE );
		}
	}
	void PuzzleView ()
	{
		Store.GetComponent<Store> ().PuzzleView (item);
	}

	void UpdateInfo ()
	{
		cost = item.Cost;
		
		Name.GetComponent<UILabel> ().text = item.Name;
		
		Icon.GetComponent<UISprite> ().spriteName = item.SpriteName;
		
		// puzzle piece checks
		pieces = 0;
		// Each piece is read by key: the character's puzzle prefix plus a 1-based index, so with 4
		// pieces the keys end in "1" through "4".
		for ( int i = 0; i < PlayerInfo.Instance.PuzzlePiecesPerCharacter; i++ )
		{
			int itemValue = 0;

			if ( item.Name == "Tsuyoshi" )
			{
				itemValue = PlayerInfo.Instance.GetPuzzlePiece ( PlayerInfo.Instance.NinjaPuzzle + (i + 1).ToString() );
			} else if ( item.Name == "Mr. Pong" )
			{
				// "Mr. Pong" counts as owned without any lookup: the labels show dashes, the arrow
				// is hidden, pieces is set to the full count so that OnClick selects him, and the
				// return skips the labels below.
				PuzzlePieces.GetComponent<UILabel> ().text = "-/-";
				Cost.GetComponent<UILabel> ().text = "-";
				Arrow.GetComponent<UISprite> ().color = Color.clear;
				pieces = PlayerInfo.Instance.PuzzlePiecesPerCharacter;
				return;
			} else if ( item.Name == "Wild Bill" )
			{
				itemValue = PlayerInfo.Instance.GetPuzzlePiece ( PlayerInfo.Instance.RedneckPuzzle + (i + 1).ToString() );
			} else if ( item.Name == "The Ancient" )
			{
				itemValue = PlayerInfo.Instance.GetPuzzlePiece ( PlayerInfo.Instance.RaidenPuzzle + (i + 1).ToString() );
			} else if ( item.Name == "Tiziano" )
			{
				itemValue = PlayerInfo.Instance.GetPuzzlePiece ( PlayerInfo.Instance.TurtlePuzzle + (i + 1).ToString() );
			}

			Mathf.Clamp(itemValue, 0, 1);

			// Values are added as GetPuzzlePiece returns them; for a name that matches no branch,
			// itemValue stays 0.
			pieces += itemValue;
		}
		
		PuzzlePieces.GetComponent<UILabel> ().text = pieces.ToString() + "/" + PlayerInfo.Instance.PuzzlePiecesPerCharacter.ToString();
		
		// With every piece collected, the price is hidden. Otherwise the arrow appears only when
		// coins cover the cost, so a cost of 500 with 499 coins hides it.
		if ( pieces >= PlayerInfo.Instance.PuzzlePiecesPerCharacter )
		{
			Cost.GetComponent<UILabel> ().text = "-";
			Arrow.GetComponent<UISprite> ().color = Color.clear;
		} else
		{
			Cost.GetComponent<UILabel> ().text = cost.ToString ();

			int coins = PlayerInfo.Instance.CurrentCoins;
			
			if ( cost <= coins )
			{
				Arrow.GetComponent<UISprite> ().color = Color.white;
			} else
			{
				Arrow.GetComponent<UISprite> ().color = Color.clear;
			}
		}
	}
}
