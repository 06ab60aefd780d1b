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
		
		
		for(int i = 0; i < NumbToUnlock; i++)
		{
			PuzzlePieceInfo str = new PuzzlePieceInfo();
			str.character = string.Empty;
			str.index = 0;
			str = Puzzle.UnlockRandomPuzzlePiece();
			GameObject GridItem = (GameObject) Instantiate(ListPuzzlePiecePrefab, ScrollGrid.transform.position, ScrollGrid.transform.rotation);
			GridItem.transform.parent = ScrollGrid.transform;
			GridItem.transform.localScale = new Vector3(1,1,1);
			switch(str.character)
			{
			case "PandaPuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "Mr. Pong " + (str.index).ToString();
				break;
			case "RedneckPuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "Wild Bill " + (str.index).ToString();
				break;
			case "RaidenPuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "The Ancient " + (str.index).ToString();
				break;
			case "TurtlePuzzle":
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = "Tiziano " + (str.index).ToString();
				break;
			default:
				GridItem.GetComponent<ListedPuzzlePieceUnlocked>().PuzzleName.GetComponent<UILabel>().text = str.character + " " + str.index.ToString();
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
