/*
 * Runs a popup that reveals newly unlocked puzzle pieces one at a time. Start takes the
 * PuzzlePieces component and the count to unlock from the SceneManager object, then shows the
 * first piece. Each UnlockPiece call asks PuzzlePieces for a random piece, points the nine image
 * slots at that character's sprites, tints them by ownership, plays the animation for the piece
 * index and lowers the counter. The Continue collider stays off until AllowContinue runs, and each
 * OK from the button shows the next piece or asks SceneManager to close the popup.
 */
using UnityEngine;
public class NewMysteryUnlock : MonoBehaviour
{
	/// <summary>
	/// Must carry both a PuzzlePieces and a SceneManager component, since Start and OK look up each
	/// of them here.
	/// </summary>
	public GameObject SceneManager;
	public GameObject CharacterName;
	public GameObject PuzzlePieceName;
	public GameObject Duplicate;
	/// <summary>
	/// Needs at least nine entries, because every character case writes slots 0 to 8 and the
	/// ownership loop indexes up to PuzzlePiecesPerCharacter - 1.
	/// </summary>
	public GameObject[] PuzzleImages;
	public GameObject Continue;
	
	private PuzzlePieces Puzzle;
	/// <summary>
	/// Pieces still to reveal; read once in Start and lowered by one each time UnlockPiece shows a
	/// piece.
	/// </summary>
	private uint NumbToUnlock;
	/// <summary>
	/// Key prefix from PlayerInfo for the current character; the ownership loop appends the piece
	/// number to it.
	/// </summary>
	private string characterPuzzleName;
	
	// Use this for initialization
	void Start ()
	{
		// Without a PuzzlePieces component the popup destroys itself and unlocks nothing.
		this.Puzzle = this.SceneManager.GetComponent<PuzzlePieces>();
		if (this.Puzzle == null)
		{
			this.Hide();
			return;
		}
		
		this.NumbToUnlock = this.Puzzle.GetNumPiecesToUnlock();
		UnlockPiece();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Shows one piece per call; the first call comes from Start and each later one from OK.
	/// </summary>
	private void UnlockPiece()
	{
		// When there are no pieces to unlock
		if (this.NumbToUnlock <= 0)
		{
			// With nothing left, OK takes its else branch and asks SceneManager to hide the popup.
			this.OK();
			return;
		}
		
		// Disable until shown for a bit
		this.Continue.GetComponent<BoxCollider>().enabled = false;
		PuzzlePieceInfo info;
		info.character = "";
		info.index = 0;
		// The returned struct replaces both fields set just above.
		info = this.Puzzle.UnlockRandomPuzzlePiece();
		
		// Set the character name
		switch (info.character)
		{
		case "PandaPuzzle":
			this.CharacterName.GetComponent<UILabel>().text = "Mr. Pong";
			// Each character case sets the label, the PlayerInfo key prefix and the nine sprites
			// together, so all three refer to the same puzzle.
			this.characterPuzzleName = PlayerInfo.Instance.PandaPuzzle;
			this.PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_01";
			this.PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_02";
			this.PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_03";
			this.PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_04";
			this.PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_05";
			this.PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_06";
			this.PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_07";
			this.PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_08";
			this.PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_09";
			break;
			
		case "RedneckPuzzle":
			this.CharacterName.GetComponent<UILabel>().text = "Wild Bill";
			this.characterPuzzleName = PlayerInfo.Instance.RedneckPuzzle;
			this.PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_01";
			this.PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_02";
			this.PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_03";
			this.PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_04";
			this.PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_05";
			this.PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_06";
			this.PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_07";
			this.PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_08";
			this.PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_09";
			break;
			
		case "RaidenPuzzle":
			this.CharacterName.GetComponent<UILabel>().text = "The Ancient";
			this.characterPuzzleName = PlayerInfo.Instance.RaidenPuzzle;
			this.PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_01";
			this.PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_02";
			this.PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_03";
			this.PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_04";
			this.PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_05";
			this.PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_06";
			this.PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_07";
			this.PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_08";
			this.PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_09";
			break;
			
		case "TurtlePuzzle":
			this.CharacterName.GetComponent<UILabel>().text = "Tiziano";
			this.characterPuzzleName = PlayerInfo.Instance.TurtlePuzzle;
			this.PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_01";
			this.PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_02";
			this.PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_03";
			this.PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_04";
			this.PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_05";
			this.PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_06";
			this.PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_07";
			this.PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_08";
			this.PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_09";
			break;
			
		case "NinjaPuzzle":
			this.CharacterName.GetComponent<UILabel>().text = "Tsuyoshi";
			this.characterPuzzleName = PlayerInfo.Instance.NinjaPuzzle;
			this.PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_01";
			this.PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_02";
			this.PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_03";
			this.PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_04";
			this.PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_05";
			this.PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_06";
			this.PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_07";
			this.PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_08";
			this.PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_09";
			break;
			
		// An unrecognised character string is shown as-is in the label, while the key prefix and
		// sprites are the panda puzzle's.
		default:
			this.CharacterName.GetComponent<UILabel>().text = info.character;
			this.characterPuzzleName = PlayerInfo.Instance.PandaPuzzle;
			this.PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_01";
			this.PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_02";
			this.PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_03";
			this.PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_04";
			this.PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_05";
			this.PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_06";
			this.PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_07";
			this.PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_08";
			this.PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_09";
			break;
		}
		
		// Piece i is stored under prefix + (i + 1), so i = 0 reads prefix + "1". A count above
		// zero draws the slot fully opaque, and anything else draws it white at 0.3 alpha.
		for (int i = 0; i < PlayerInfo.Instance.PuzzlePiecesPerCharacter; ++i)
		{
			if (PlayerInfo.Instance.GetPuzzlePiece(this.characterPuzzleName + (i + 1)) > 0)
			{
				this.PuzzleImages[i].GetComponent<UISprite>().color = Color.white; 
			}
			else
			{
				Color color = new Color(1, 1, 1, 0.3f);
				this.PuzzleImages[i].GetComponent<UISprite>().color = color; 
			}
		}
		
		// Set the piece label based on the index
		this.PuzzlePieceName.GetComponent<UILabel>().text = "Puzzle Piece " + info.index;
		
		// Play the animation
		switch (info.index)
		{
		case 1:
			this.animation.Play("PuzzleUnlock01");
			break;
			
		case 2:
			this.animation.Play("PuzzleUnlock02");
			break;
			
		case 3:
			this.animation.Play("PuzzleUnlock03");
			break;
			
		case 4:
			this.animation.Play("PuzzleUnlock04");
			break;
			
		case 5:
			this.animation.Play("PuzzleUnlock05");
			break;
			
		case 6:
			this.animation.Play("PuzzleUnlock06");
			break;
			
		case 7:
			this.animation.Play("PuzzleUnlock07");
			break;
			
		case 8:
			this.animation.Play("PuzzleUnlock08");
			break;
			
		case 9:
			this.animation.Play("PuzzleUnlock09");
			break;
			
		// Any index outside 1 to 9, such as 0, plays the first unlock animation.
		default:
			this.animation.Play("PuzzleUnlock01");
			break;
		}
		
		// Lowered after display so OK sees what remains. With 2 to unlock, Start shows one (2 to
		// 1), the first OK shows the second (1 to 0), and the next OK closes the popup.
		this.NumbToUnlock--;
	}
	
	/// <summary>
	/// Called from the OK button's click handler, which finds this component on its grandparent.
	/// </summary>
	public void OK()
	{
		// Continue unlocking new ones, if needed
		if (this.NumbToUnlock > 0)
		{
			this.UnlockPiece();
		}
		else
		{
			// Hide
			this.SceneManager.GetComponent<SceneManager>().HidePuzzleUnlock();
		}
	}
	
	public void Hide()
	{
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Turns the Continue collider back on after UnlockPiece switched it off, so the button can be
	/// clicked again.
	/// </summary>
	public void AllowContinue()
	{
		this.Continue.GetComponent<BoxCollider>().enabled = true;
	}
}
