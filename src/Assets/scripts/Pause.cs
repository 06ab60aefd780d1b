using UnityEngine;

public class Pause : MonoBehaviour {
	public GameObject SceneManager; // Reference to scene manager
	public GameObject Player;
	
	public GameObject Score;
	public GameObject Distance;
	public GameObject Coins;
	
	public GameObject[] CollisionItems;
	
	// Use this for initialization
	void Start () {
		// Play title music
		AudioManager.musicPlayer.PlayTitleMusic();
		
		Player thePlayer = this.Player.GetComponent<Player>();
		this.Score.GetComponent<UILabel>().text = thePlayer.Score.ToString();
		int ds = (int)thePlayer.Distance;
		this.Distance.GetComponent<UILabel>().text = ds.ToString();
		this.Coins.GetComponent<UILabel>().text = thePlayer.Coins.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void NewGame() {
		// Start new game!
		if (FlurryAdapter.adapter != null){
			FlurryAdapter.adapter.EndTimedEvent("Playing Game");
		}
		DataCollector.OutputData();
		
		// Play game music
		AudioManager.musicPlayer.PlayGameMusic();
   		
		this.Hide();
		
		// Reset the scene
		this.SceneManager.GetComponent<SceneManager>().RestartGame();
	}
	
	public void Resume() {
		// Play game music
		AudioManager.musicPlayer.PlayGameMusic();
		
		this.Hide();
		
		// Resume the game
		this.SceneManager.GetComponent<SceneManager>().ResumeGame();
	}
	
	public void Objectives() {
		this.Hide();
		this.SceneManager.GetComponent<SceneManager>().ShowObjectives();
	}
	
	public void MainMenu() {		
		// End the game
		if (FlurryAdapter.adapter != null){
			FlurryAdapter.adapter.EndTimedEvent("Playing Game");
		}
		DataCollector.OutputData();
		
		this.Hide();
		
		// Go to main menu
		this.SceneManager.GetComponent<SceneManager>().RebootToMain();
	}
	
	public void Hide() {
		Destroy(this.gameObject);
	}
	
	private void Show() {

	}
	
	private void TurnOffCollision() {
		foreach (GameObject item in this.CollisionItems) {
			item.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	private void TurnOnCollision() {
		foreach (GameObject item in this.CollisionItems) {
			item.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
