using UnityEngine;

public class ListedPuzzlePieceUnlocked : MonoBehaviour {
	public GameObject PuzzleName;
	public GameObject PuzzleImage;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
