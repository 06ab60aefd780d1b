/*
 * Tracks one endless-runner run: coin count, distance, combo and power-up streak counters, and a
 * score that Update recomputes every frame from the coin and distance sub-scores. Reset starts
 * each run, attaching the character model and locating the objective manager, so it must run
 * before Dead, which uses that manager. CollectCoin and the streak methods are called during the
 * run. Dead ends it by adding the run's totals to PlayerInfo.Instance, updating best and shortest
 * records, posting leaderboards and analytics, saving, and destroying the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour 
{	
	public int Coins;
	private int coinScore;
	
	public int Score;
	
	public bool inHardMode;
	
	public float Distance;
	private int distanceScore;
	
	public float ComboPercent;
	public bool showComboIndicator;
	
	private int objectivesUnlocked;
	
	public bool UsedSuperRevive;
	public bool usedNormalRevive;
	public GameObject Character;
	
	public bool hasUsedPowerUp;
	
	//data collection
	public int boostsInRow, invinciblesInRow, magnetsInRow, comboBoostsInRow, slowTimesInRow, puzzlePiecesInRow, hugeCoinsInRow;
	public int numJumps, numRolls;
	public int comboDecrease, okCount, goodCount, comboIncrease, greatCount;
	
	public int powerUpsCollected, bronzeCoinsCollected, silverCoinsCollected, goldCoinsCollected;
	public float totalTimeSlowed;
	public int puzzlePiecesCollected;
	
	private UnlockableManager objectiveManager;
	
	public bool isRunning;
	
	public GameObject socialInterface;
	
	// Use this for initialization
	void Start () 
	{
		Coins = 0;
		coinScore = 0;
		
		
		Score = 0;
		
		
		Distance = 0;
		
		distanceScore = 0;
		
		socialInterface = GameObject.FindGameObjectWithTag ("SocialInterface");
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Configure the distance score
		distanceScore = (int)Distance;
		
		// Multiplier is 13, or 17 in hard mode, plus objectivesUnlocked; e.g. normal mode,
		// coinScore 10, Distance 100.7 gives (0 + 13) * (10 + 100) = 1430.
		Score = (objectivesUnlocked + (inHardMode ? 17 : 13)) * (coinScore + distanceScore);
	}
	
	/// <summary>
	/// Unity calls Start only once per object, so this re-zeroes every per-run counter and must be
	/// called at the start of each run.
	/// </summary>
	public void Reset(GameObject characterType)
	{
		Character = characterType;
		// Parenting the character under this object makes it move with the player; Dead destroys
		// it through the Character reference.
		characterType.transform.parent = this.gameObject.transform;
		
		UsedSuperRevive = false;
		usedNormalRevive = false;
		
		// The lookup is cached so repeated resets search for the tagged object only once.
		if(objectiveManager == null)
		{
			GameObject objectivesGameObject = GameObject.FindGameObjectWithTag("ObjectiveManager");
			objectiveManager = objectivesGameObject.GetComponent<UnlockableManager>();
		}
		
		objectivesUnlocked = objectiveManager.NumUnlocked();
		objectivesUnlocked = 0;
		
		hasUsedPowerUp = false;
		
		boostsInRow = 0;
		invinciblesInRow = 0;
		magnetsInRow = 0;
		comboBoostsInRow = 0;
		slowTimesInRow = 0;
		puzzlePiecesInRow = 0;
		hugeCoinsInRow = 0;
		
		numJumps = 0;
		numRolls = 0;
		
		comboDecrease = 0;
		okCount = 0;
		goodCount = 0;
		comboIncrease = 0;
		greatCount = 0;
		
		powerUpsCollected = 0;
		bronzeCoinsCollected = 0;
		silverCoinsCollected = 0;
		goldCoinsCollected = 0;
		totalTimeSlowed = 0f;
		puzzlePiecesCollected = 0;
		
		Coins = 0;
		coinScore = 0;
		
		Distance = 0;
		
		distanceScore = 0;
		
		Score = 0;
		
		isRunning = true;
		inHardMode = false;
		
		showComboIndicator = (PlayerInfo.Instance.ShowComboIndicators > 0);
	}
	
	// Collectables
	public void CollectCoin(int Amt)
	{
		Coins += Amt;
		//Power score addition
		coinScore = Mathf.FloorToInt(0.25f*Coins*Mathf.Sqrt(Mathf.Sqrt(Coins)));
	}
	
	public void BoostsInRowIncrement()
	{
		boostsInRow++;	
	}
	
	/// <summary>
	/// A streak is cleared only while it is below 2, so once it reaches 2 it stays until Reset;
	/// e.g. 1 becomes 0, but 3 stays 3. The other streak reset methods follow the same rule.
	/// </summary>
	public void BoostsInRowReset()
	{
		if(boostsInRow < 2)
			boostsInRow = 0;	
	}
	
	public void InvinciblesInRowIncrement()
	{
		invinciblesInRow++;	
	}
	
	public void InvinciblesInRowReset()
	{
		if(invinciblesInRow < 2)
			invinciblesInRow = 0;	
	}
	
	public void MagnetsInRowIncrement()
	{
		magnetsInRow++;	
	}
	
	public void MagnetsInRowReset()
	{
		if(magnetsInRow < 2)
			magnetsInRow = 0;	
	}
	
	public void ComboBoostsInRowIncrement()
	{
		comboBoostsInRow++;	
	}
	
	public void ComboBoostsInRowReset()
	{
		if(comboBoostsInRow < 2)
			comboBoostsInRow = 0;	
	}
	
	public void SlowTimesInRowIncrement()
	{
		slowTimesInRow++;	
	}
	
	public void SlowTimesInRowReset()
	{
		if(slowTimesInRow < 2)
			slowTimesInRow = 0;	
	}
	
	public void PuzzlePiecesInRowIncrement()
	{
		puzzlePiecesInRow++;	
	}
	
	public void PuzzlePiecesInRowReset()
	{
		if(puzzlePiecesInRow < 2)
			puzzlePiecesInRow = 0;	
	}
	
	public void HugeCoinsInRowIncrement()
	{
		hugeCoinsInRow++;	
	}
	
	public void HugeCoinsInRowReset()
	{
		if(hugeCoinsInRow < 2)
			hugeCoinsInRow = 0;	
	}
	
	public void SetComboPercent(float val)
	{	
		
		ComboPercent = val;
	}
	
	public void RemoveAllPowerups()
	{
		// Collects Powerup components on this object and all of its children, so active power-ups
		// on the attached character are cleaned up too.
		Powerup[] ps = gameObject.GetComponentsInChildren<Powerup>();
		foreach(Powerup desc in ps)
		{
			desc.InstantCleanUp();
		}
	}
	
	void Dead()
	{
		isRunning = false;
		// Objectives are tested before the stats below are added to PlayerInfo and before both
		// saves, so the save on exit includes this run's unlocks.
		objectiveManager.TestAll ();
		objectiveManager.AchievementUnlock (socialInterface.GetComponent<SocialInterface>());
		RemoveAllPowerups ();
		
		PlayerInfo.Instance.CurrentCoins += Coins;
		PlayerInfo.Instance.TotalCoins += Coins;
		
		SocialInterface SocialInterface = socialInterface.GetComponent<SocialInterface>();
		
		// Distance is truncated toward zero for the leaderboard and records, e.g. 99.9 is posted
		// as 99.
		SocialInterface.PostToDistanceLeaderboard((long)Distance);
		SocialInterface.PostToCoinsLeaderboard(Coins);
		SocialInterface.PostToScoreLeaderboard(Score);
		
		int value = PlayerInfo.Instance.BestScore;
		if(value < Score)
			PlayerInfo.Instance.BestScore = Score;
		
		value = PlayerInfo.Instance.BestDistance;
		if(value < (int)Distance)
			PlayerInfo.Instance.BestDistance = (int)Distance;
		
		value = PlayerInfo.Instance.ShortestDistance;
		// A stored ShortestDistance of -1 means no run has been recorded yet, so the first run
		// always sets it.
		if(value == -1 || value > (int)Distance)
			PlayerInfo.Instance.ShortestDistance = (int)Distance;
		
		PlayerInfo.Instance.TotalDistance += (int)Distance;
		PlayerInfo.Instance.NumberOfRuns++;
		
		PlayerInfo.Instance.NumJumps += numJumps;
		PlayerInfo.Instance.NumRolls += numRolls;
		
		PlayerInfo.Instance.ComboDecrease += comboDecrease;
		PlayerInfo.Instance.OKCount += okCount;
		PlayerInfo.Instance.GoodCount += goodCount;
		PlayerInfo.Instance.ComboIncrease += comboIncrease;
		PlayerInfo.Instance.GreatCount += greatCount;
		
		PlayerInfo.Instance.PowerUpsCollected += powerUpsCollected;
		PlayerInfo.Instance.BronzeCoinsCollectedCount += bronzeCoinsCollected;
		PlayerInfo.Instance.SilverCoinsCollectedCount += silverCoinsCollected;
		PlayerInfo.Instance.GoldCoinsCollectedCount += goldCoinsCollected;
		PlayerInfo.Instance.TotalTimeSlowed += totalTimeSlowed;
		PlayerInfo.Instance.PuzzlePiecesCollected += puzzlePiecesCollected;
		
		// Analytics events are sent only when FlurryAdapter.adapter evaluates true; otherwise the
		// run is still saved.
		if(FlurryAdapter.adapter)
		{
			Dictionary<string, string> coins = new Dictionary<string, string>();
			coins.Add("Bronze Coins Collected", bronzeCoinsCollected.ToString());
			coins.Add ("Silver Coins Collected", silverCoinsCollected.ToString());
			coins.Add ("Gold Coins Collected", goldCoinsCollected.ToString());
			coins.Add ("Total Value", Coins.ToString());
			
			FlurryAdapter.adapter.LogEvent("Coins In Session", coins);
			
			// The same dictionary is reused, so it is cleared so that the distance event carries
			// only its Value entry.
			coins.Clear();
			
			coins.Add("Value", ((int)Distance).ToString());
			FlurryAdapter.adapter.LogEvent("Session Distance", coins);
		}
		
		objectiveManager.Save();
		PlayerInfo.Instance.Save();
		
		Destroy (Character);
	}
}
