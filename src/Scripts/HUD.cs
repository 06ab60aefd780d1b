/*
 * Keeps the in-game HUD in step with the Player each frame. It updates the coin and score labels,
 * shifts their bars by digit count, sets the combo fill, and runs a countdown clock while a
 * PowerupSlowtime component is on the player. At start it caches the label and sprite components
 * and destroys the start-only powerup buttons in the tutorial, or whenever that button's stored
 * count is used up. Other scripts call Hide, ShowComboText, ToggleBoostComboBar, Pause and
 * HardModeOn on it.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    public GameObject SceneManager;
    public GameObject PauseButton;
    public GameObject PauseButtonBack;
    public GameObject PauseButtonText;

    
    public GameObject Coins;
    public GameObject CoinImage;
    public GameObject Score;
    public GameObject ComboBarBack;
    public GameObject ComboBarFill;
    public GameObject BoostComboBarBack;
    public GameObject ComboText;
    public GameObject BoostButton;
    public GameObject SuperBoostButton;
	public GameObject HardModeButton;
    public GameObject Clock;
    public GameObject TimerSprite;
    public GameObject TimerHand;
	public GameObject HardModeIcon;
    public GameObject ScoreBar;
    public GameObject CoinBar;
	

    public Player Player;
    private UILabel CoinsLabel;
    private UILabel ScoreLabel;
    private UIFilledSprite ComboBarFillSprite;
    private UISprite BoostComboBarBackSprite;
    private UILabel ComboTextLabel;
    public GameObject[] CollisionItems;

    /// <summary>
    /// These three fields hold one countdown of the slow-time clock. isTiming stops Update from
    /// restarting it mid-run, and all three are cleared when it ends.
    /// </summary>
    private float timerStart;
    private bool isTiming;
    private float timerAmount;
    private UIFilledSprite ClockBackground;
	private Localization localization;
    
	void Start()
	{
        CoinsLabel = Coins.GetComponent<UILabel>();
        ScoreLabel = Score.GetComponent<UILabel>();
        ComboBarFillSprite = ComboBarFill.GetComponent<UIFilledSprite>();
        BoostComboBarBackSprite = BoostComboBarBack.GetComponent<UISprite>();
        ComboTextLabel = ComboText.GetComponent<UILabel>();
        ClockBackground = TimerSprite.GetComponent<UIFilledSprite>();

        this.BoostComboBarBackSprite.color = Color.clear;
        this.Clock.SetActiveRecursively(false);
		this.HardModeIcon.GetComponent<UISprite>().enabled = false;

        // In the tutorial all three start buttons go. Otherwise each goes only when its stored
        // count is zero or below. Hide checks them against null because they may already be
        // destroyed.
        if (PlayerInfo.Instance.ShowTutorial == 1)
        {
            GameObject.Destroy(this.BoostButton);
			GameObject.Destroy(this.HardModeButton);
            GameObject.Destroy(this.SuperBoostButton);
        }
        else
        {
        if (PlayerInfo.Instance.StartBoost <= 0)
        {
            GameObject.Destroy(this.BoostButton);
        }
		if (PlayerInfo.Instance.HardMode <= 0)
		{
			GameObject.Destroy(this.HardModeButton);
		}
        if (PlayerInfo.Instance.SuperStart <= 0)
        {
            GameObject.Destroy(this.SuperBoostButton);
        }
        }
		// ShowComboText reads its words from this Localization, found through the object tagged
		// LocalizationManager.
		localization = GameObject.FindGameObjectWithTag("LocalizationManager").GetComponent<LocalizationManager>().TextObject.GetComponent<Localization>();
    }

    void Update()
    {
        // Unity's object-to-bool test is also false for a destroyed Player, so nothing is read
        // once it is gone.
        if (this.Player)
        {
            CoinsLabel.text = this.Player.Coins.ToString();
            ScoreLabel.text = this.Player.Score.ToString();
            ComboBarFillSprite.fillAmount = this.Player.ComboPercent;

            // Each character shifts the bar 25 units left from x = 100. For example, a 3-digit
            // coin count gives 100 - 75 = 25, and a 5-digit score gives -25.
            float Barx = 100 - (25* CoinsLabel.text.Length);
            CoinBar.transform.localPosition = new Vector3(Barx, -111, 0);

            Barx = 100 - (25 * ScoreLabel.text.Length);
            ScoreBar.transform.localPosition = new Vector3(Barx, -41, 0);

            // A countdown starts only when the clock is idle and a slow-time component exists. Its
            // span is that powerup's duration plus cool-down time.
            if (!this.isTiming && this.Player.GetComponent<PowerupSlowtime>() != null)
            {
                this.timerAmount = this.Player.GetComponent<PowerupSlowtime>().duration + this.Player.GetComponent<PowerupSlowtime>().coolDownTime;
                this.timerStart = Time.time;
                this.isTiming = true;
            }

            if (this.isTiming)
            {
                // amount is the share of time left, clamped to 0 to 1. For a 10 s span with 4 s
                // gone it is 0.6, so the fill is 0.6 and the hand sits at 360 - 216 = 144 degrees.
                float amount = (this.timerAmount - (Time.time - this.timerStart)) / this.timerAmount;
                amount = Mathf.Clamp(amount, 0.0f, 1.0f);

                this.ClockBackground.fillAmount = amount;
                float angle = 360 - (amount * 360);

                this.TimerHand.transform.eulerAngles = new Vector3(0, 0, angle);

                // The clock stays shown while timing. Once time runs out or the powerup component
                // is removed, it is hidden and the state is cleared so the next countdown can
                // start.
                this.Clock.SetActiveRecursively(true);

                if (amount <= 0 || this.Player.GetComponent<PowerupSlowtime>() == null)
                {
                    this.Clock.SetActiveRecursively(false);
                    this.isTiming = false;
                    this.timerAmount = 0;
                    this.timerStart = 0;
                }
            }
        }
    }

    public void Hide()
    {
        // Every element is made transparent before the HUDHide animation plays.
        PauseButtonBack.GetComponent<UISlicedSprite>().color = Color.clear;
        PauseButtonText.GetComponent<UILabel>().color = Color.clear;
        
        if (this.BoostButton != null)
        {
            this.BoostButton.GetComponent<UISlicedSprite>().color = Color.clear;
            this.BoostButton.GetComponent<UILabel>().color = Color.clear;
        }
        if (this.SuperBoostButton != null)
        {
            this.SuperBoostButton.GetComponent<UISlicedSprite>().color = Color.clear;
            this.SuperBoostButton.GetComponent<UILabel>().color = Color.clear;
        }
		if (this.HardModeButton != null)
		{
			this.HardModeButton.GetComponent<UISlicedSprite>().color = Color.clear;
			this.HardModeButton.GetComponent<UILabel>().color = Color.clear;
		}
		
        Coins.GetComponent<UILabel>().color = Color.clear;
        CoinImage.GetComponent<UISprite>().color = Color.clear;
        Score.GetComponent<UILabel>().color = Color.clear;
        ComboBarBack.GetComponent<UISprite>().color = Color.clear;
        ComboBarFill.GetComponent<UIFilledSprite>().color = Color.clear;
        BoostComboBarBack.GetComponent<UISprite>().color = Color.clear;
        ComboText.GetComponent<UILabel>().color = Color.clear;

        animation.Play("HUDHide");
    }

    /// <summary>
    /// A type outside the four cases keeps the previous text and colour. Stopping the animation
    /// first makes each new grade replay the show animation from its start.
    /// </summary>
    public void ShowComboText(ComboType type)
    {
		switch (type)
		{
			case ComboType.OK: 
			ComboTextLabel.text = localization.Get("Ok");
			ComboTextLabel.color = Color.magenta;
			break;
			
			case ComboType.GOOD: 
			ComboTextLabel.text = localization.Get("Good");
			ComboTextLabel.color = Color.yellow;
			break;
			
			case ComboType.GREAT: 
			ComboTextLabel.text = localization.Get("Great");
			ComboTextLabel.color = Color.green;
			break;
			
			case ComboType.FAIL: 
			ComboTextLabel.text = localization.Get("Missed");
			ComboTextLabel.color = Color.red;
			break;
		}

        animation.Stop("HUDComboTextShow");
        animation.Play("HUDComboTextShow");
    }
	void Destroy()
	{

		GameObject.Destroy(this.gameObject);
	}
    private void TurnOffCollision()
    {
        // Each entry in CollisionItems must have a BoxCollider, since the result is used
        // unchecked.
        foreach (GameObject CollisionItem in CollisionItems)
        {
            CollisionItem.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void TurnOnCollision()
    {
        foreach (GameObject CollisionItem in CollisionItems)
        {
            CollisionItem.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void ToggleBoostComboBar(bool visible)
    {
        if (visible)
        {
            this.BoostComboBarBackSprite.color = Color.yellow;
        }
        else
        {
            this.BoostComboBarBackSprite.color = Color.clear;
        }
    }

    public void Pause()
    {
        TurnOffCollision();
        SceneManager.GetComponent<SceneManager>().ShowMenu(false);
    }

	public void HardModeOn()
	{
		// HUDBtnHardMode sends HardModeOn by BroadcastMessage. This only enables the icon that
		// Start disabled.
		HardModeIcon.GetComponent<UISprite>().enabled = true;
	}
}
