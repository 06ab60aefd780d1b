using UnityEngine;

public class User : MonoBehaviour {
	public int TotalCoins;
	public int TotalScore;
	public int TotalMysteryBox;
	public int TotalStartBoost;
	public int TotalRevive;
	public int TotalDistance;
	public int BestScore;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
