/*
 * Runs the options screen. Start hides the black overlay sprite, destroys the Restore object and
 * sets the tutorial and combo checkboxes from PlayerInfo. GoBack destroys this screen and asks
 * SceneManager to show the menu. The collision toggles switch the colliders on every object in
 * CollisionItems.
 */
using UnityEngine;

public class Options : MonoBehaviour {
	public GameObject SceneManager; // Reference to scene manager
	
	public GameObject TutorialCheckBox;
	public GameObject ComboCheckBox;
	public GameObject MusicBar;
	public GameObject FXBar;
	
	public GameObject Restore;
	
	public GameObject Black;
	private UISprite BlackSprite;
	
	public GameObject RestoreLabelObject;
	private UILabel RestoreLabel;
	
	public GameObject[] CollisionItems;
	
	/// <summary>
	/// Public so the restore button can set it when a restore starts.
	/// </summary>
	public bool isRestoring = false;
	
	protected bool isWaiting = false;
	protected bool restoreDone = false;
	
	// Use this for initialization
	void Start () {
		this.BlackSprite = this.Black.GetComponent<UISprite>();
		this.BlackSprite.enabled = false;
		
		// Removed as soon as the screen starts.
		Destroy(this.Restore);
		
		// Any positive ShowTutorial value shows as checked; zero or below shows as unchecked.
		if (PlayerInfo.Instance.ShowTutorial > 0) {
			this.TutorialCheckBox.GetComponent<UICheckbox>().isChecked = true;
		} else {
			this.TutorialCheckBox.GetComponent<UICheckbox>().isChecked = false;
		}
		
		if (PlayerInfo.Instance.ShowComboIndicators > 0) {
			this.ComboCheckBox.GetComponent<UICheckbox>().isChecked = true;
		} else {
			this.ComboCheckBox.GetComponent<UICheckbox>().isChecked = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Show() {
		
	}
	
	private void Hide() {
		Destroy(this.gameObject);
	}
	
	private void GoBack() {
		this.Hide();
		this.SceneManager.GetComponent<SceneManager>().ShowMenu(false);
	}
	
	/// <summary>
	/// Reached through BroadcastMessage("TurnOffCollision") from the restore button, which can call
	/// a private method by name.
	/// </summary>
	private void TurnOffCollision() {
		foreach (GameObject o in this.CollisionItems) {
			o.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	private void TurnOnCollision() {
		foreach (GameObject o in this.CollisionItems) {
			o.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
