using UnityEngine;

public class MysteryPuzzleBtnOK : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnClick()
	{
		transform.parent.parent.GetComponent<MysteryPuzzleUnlock>().OK();
	}
}
