/*
 * Shows the puzzle pieces unlocked at start. It asks the scene manager's PuzzlePieces for a count,
 * titles the panel with it, then unlocks that many random pieces and adds one named row per piece
 * to the scroll grid. OK hands closing to the SceneManager component, and Hide destroys this
 * object.
 */
using UnityEngine;

public class MysteryPuzzleUnlock : MonoBehaviour {
	public GameObject SceneManager;
	public GameObject Title;
	public GameObject ListPuzzlePiecePrefab;
	public GameObject ScrollGrid;
	
	private PuzzlePieces Puzzle;
	private uint NumbToUnlock;
	
	// Use this for initialization
	void Start () {
		Puzzle = SceneManager.GetComponent<PuzzlePieces>();
		NumbToUnlock = Puzzle.GetNumPiecesToUnlock();
		
		this.Title.GetComponent<UILabel>().text = "Unlocked " + (NumbToUnlock).ToString() + " puzzle pieces!";
		
		
		// Each pass unlocks one more piece, so a count of zero leaves the grid empty. The defaults
		// set on info are replaced by the call's result.
		for(int i = 0; i < NumbToUnlock; i++)
		{
			PuzzlePieceInfo info = new PuzzlePieceInfo();
			info.character = string.Empty;
			info.index = 0;
			info = Puzzle.UnlockRandomPuzzlePiece();
			GameObject GridItem = (GameObject) Instantiate(ListPuzzlePiecePrefab, ScrollGrid.transform.position, ScrollGrid.transform.rotation);
			GridItem.transform.parent = ScrollGrid.transform;
			// Parenting keeps the world scale, so the local scale is reset to 1 under the grid.
			GridItem.transform.localScale = new Vector3(1,1,1);
			// Known keys get display names; for example, RaidenPuzzle with index 3 shows "The
			// Ancient 3", and other keys show the raw key and index.
			switch(info.character)
			{
			case "PandaPuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "Mr. Pong " + (info.index).ToString();
				break;
			case "RedneckPuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "Wild Bill " + (info.index).ToString();
				break;
			case "RaidenPuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "The Ancient " + (info.index).ToString();
				break;
			case "TurtlePuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "Tiziano " + (info.index).ToString();
				break;
			default:
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = info.character + " " + info.index.ToString();
				break;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OK()
	{
		SceneManager.GetComponent<SceneManager>().HidePuzzleUnlock();
	}
	
	public void Hide()
	{
		GameObject.Destroy(this.gameObject);
	}
}
