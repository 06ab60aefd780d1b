/*
 * Runs the main menu. On start it scales itself to the screen against a 640x960 layout, shows the
 * resolution, and on the first menu only starts a rate-app check that Update polls. Button
 * handlers turn off the menu's colliders and ask SceneManager for the chosen screen, while Resume,
 * Show and AdSpaceClosed turn them back on. Escape ends any Flurry session and quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject SceneManager;
    public GameObject PlayButton;
    public GameObject PlayButtonBack;
    public GameObject OptionsBar;
    public GameObject StoreButton;
    public GameObject OptionsButton;
    public GameObject ObjectiveButton;
    public GameObject StatsButton;
    public GameObject ResolutionLabel;
    public GameObject ResetButton;
    public GameObject[] CollisionItems;
	/// <summary>
	/// These flags are static, so they outlive each menu instance. showedRating limits the rate
	/// check to the first menu, and testingRatePopUp carries the pending check into Update.
	/// </summary>
	private static bool showedRating = false;
	private static bool showedAd = false;
	private static bool testingRatePopUp = false;

	// Use this for initialization
	void Start () 
    {
        TurnOnCollision();

        this.ResolutionLabel.GetComponent<UILabel>().text = Screen.width + "x" + Screen.height;

        Vector3 theScale = transform.localScale;
        // For example, a 1280x1920 screen scales by 2 on both axes, and a 480x800 screen scales by
        // 0.75 by 0.833.
        theScale.x = Screen.width/640.0f;
        theScale.y = Screen.height/960.0f;
        transform.localScale = theScale;
		
		if (!showedRating)
		{
			showedRating = true;
			RatePopUp.DecrementTrigger();
			RatePopUpConnection connection = RatePopUp.ShouldShowRatePopUp();
			// Only a failed result stops polling here; any other result leaves Update to keep
			// asking.
			if (connection == RatePopUpConnection.RPUC_FAILED)
			{
				testingRatePopUp = false;
			}
			else
			{
				testingRatePopUp = true;
			}
		}
	}
	
	void AdSpaceClosed(string adSpace)
	{
		TurnOnCollision();
	}
	
	void Update () {
		#region Rate-Me Popup
		if (testingRatePopUp)
		{
			RatePopUpConnection connection = RatePopUp.ShouldShowRatePopUp();
			// Success shows the popup and testing keeps polling; any other result ends the check.
			if (connection == RatePopUpConnection.RPUC_SUCCEEDED)
			{
				SceneManager.GetComponent<SceneManager>().ShowRateAppPopUp();
				testingRatePopUp = false;
			}
			else if (connection == RatePopUpConnection.RPUC_TESTING)
			{
				testingRatePopUp = true;
			}
			else
			{
				testingRatePopUp = false;
			}
		}
		#endregion
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (FlurryAdapter.adapter != null)
			{
				FlurryAdapter.adapter.EndSession();
			}
			Application.Quit();
		}
	}

    #region Button Clicks
    public void Play()
    {
        Hide();
		// Hide destroys the menu before the play state is broadcast.
		SceneManager.BroadcastMessage("ChangeState", GameState.GS_PLAY);
    }

    private void Store()
    {
        TurnOffCollision();
        SceneManager.GetComponent<SceneManager>().ShowStore();
    }

    private void Options()
    {
        TurnOffCollision();
        SceneManager.GetComponent<SceneManager>().ShowOptions();
    }

    private void Objectives()
    {
        TurnOffCollision();
        SceneManager.GetComponent<SceneManager>().ShowObjectives();
    }

    private void Stats()
    {
        TurnOffCollision();
        SceneManager.GetComponent<SceneManager>().ShowStats();
    }
    #endregion

    #region UI State Functions

    public void Resume()
    {
        TurnOnCollision();
    }

    private void TurnOffCollision()
    {
        foreach (GameObject CollisionItem in this.CollisionItems)
        {
            // Null slots are skipped; any other entry must carry a BoxCollider.
            if (CollisionItem != null)
            {
                CollisionItem.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    private void TurnOnCollision()
    {
        foreach (GameObject CollisionItem in this.CollisionItems)
        {
            if (CollisionItem != null)
            {
                CollisionItem.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    private void TurnOffPlayCollision()
    {
        this.PlayButton.GetComponent<BoxCollider>().enabled = false;
    }

    private void TurnOnPlayCollision()
    {
        this.PlayButton.GetComponent<BoxCollider>().enabled = true;
    }

    void Show()
    {
        ShowComplete();
    }

    void ShowComplete()
    {
        TurnOnCollision();
    }

    void Hide()
    {
        TurnOffCollision();
        HideComplete();
    }

    private void HideFadeOut()
    {
    }

    void HideComplete()
    {
        GameObject.Destroy(this.gameObject);
    }
    #endregion
}
