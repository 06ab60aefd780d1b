/*
 * Fills the statistics screen once, in Start, by copying lifetime PlayerInfo counters into UILabel
 * text. GoBack shows the menu and then destroys this screen.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
    /// <summary>
    /// This GameObject must carry the global::SceneManager component. The global:: qualifier is
    /// needed because this field's name hides the class name.
    /// </summary>
    public GameObject SceneManager;
    public GameObject BestScoreLabel;
    public GameObject BestDistanceLabel;
    public GameObject ShortestDistanceLabel;
    public GameObject TotalRunsLabel;
    public GameObject TotalDistanceLabel;

    /// <summary>
    /// These labels show the total coin count, the gold, silver and bronze coin counts, and the
    /// coins spent.
    /// </summary>
    public GameObject TotalCoinsLabel;
    public GameObject GoldCoinsLabel;
    public GameObject SilverCoinsLabel;
    public GameObject BronzeCoinsLabel;
    public GameObject CoinsSpentLabel;

    public GameObject CoinsBoughtLabel;

    /// <summary>
    /// These labels show the combo increase and decrease counts and the great, good and OK ratings.
    /// </summary>
    public GameObject ComboIncreaseLabel;
    public GameObject ComboDecreaseLabel;
    public GameObject ComboGreatLabel;
    public GameObject ComboGoodLabel;
    public GameObject ComboOkLabel;

    public GameObject JumpLabel;
    public GameObject RollLabel;
    public GameObject PowerUpsLabel;
    public GameObject SlowDownsLabel;
    public GameObject PuzzlePiecesLabel;
    public GameObject DuplicatePuzzlesLabel;

    /// <summary>
    /// These labels show the total death count and the deaths by dummy, by falling and by not
    /// dodging.
    /// </summary>
    public GameObject DeathsLabel;
    public GameObject DeathsDummyLabel;
    public GameObject DeathsFallingLabel;
    public GameObject DeathsDodgeLabel;

	// Use this for initialization
	void Start ()
    {
        // The labels are written only here, so a value that changes while the screen is open shows
        // up only when the screen is created again.
        BestScoreLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.BestScore.ToString();
        BestDistanceLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.BestDistance.ToString();
        int shortest = PlayerInfo.Instance.ShortestDistance;
        // A stored -1 is shown as 0. For example, -1 displays "0" and 120 displays "120".
        if(shortest == -1)
        {
            shortest = 0;
        }
        ShortestDistanceLabel.GetComponent<UILabel>().text = shortest.ToString();
        TotalRunsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.NumberOfRuns.ToString();
        TotalDistanceLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.TotalDistance.ToString();

        TotalCoinsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.TotalCoins.ToString();
        GoldCoinsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.GoldCoinsCollectedCount.ToString();
        SilverCoinsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.SilverCoinsCollectedCount.ToString();
        BronzeCoinsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.BronzeCoinsCollectedCount.ToString();
        CoinsSpentLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.CoinsSpentCount.ToString();

        // The coins-bought label shows the TotalGoldBought counter.
        CoinsBoughtLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.TotalGoldBought.ToString();

        ComboIncreaseLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.ComboIncrease.ToString();
        ComboDecreaseLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.ComboDecrease.ToString();
        ComboGreatLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.GreatCount.ToString();
        ComboGoodLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.GoodCount.ToString();
        ComboOkLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.OKCount.ToString();

        JumpLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.NumJumps.ToString();
        RollLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.NumRolls.ToString();
        PowerUpsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.PowerUpsCollected.ToString();
        // The cast to int drops the fractional part, so a stored 12.9 displays as "12".
        int totalTimeSlow = (int)PlayerInfo.Instance.TotalTimeSlowed;
        SlowDownsLabel.GetComponent<UILabel>().text = totalTimeSlow.ToString();
        PuzzlePiecesLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.PuzzlePiecesCollected.ToString();
        DuplicatePuzzlesLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.DuplicatePuzzlePiecesCollected.ToString();


        // The death labels read separate PlayerInfo counters. Nothing here adds the causes
        // together or checks them against the total.
        DeathsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.DeadCount.ToString();
        DeathsDummyLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.DeadByDummyCount.ToString();
        DeathsFallingLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.DeadByFalling.ToString();
        DeathsDodgeLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.DeadByNotDodging.ToString();
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// The menu is requested first, and then this screen's GameObject is destroyed.
    /// </summary>
    void GoBack()
    {
        SceneManager.GetComponent<global::SceneManager>().ShowMenu(false);
        Hide();
    }

    void Hide()
    {
        Destroy(gameObject);
    }
}
