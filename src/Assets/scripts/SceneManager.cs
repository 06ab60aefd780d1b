/*
 * Runs the game's screen flow as a small state machine: Start sets up the player character and
 * finds the UI anchor, ad and objective objects by tag, then enters the splash state, and
 * ChangeState moves between splash, main menu, play and end screen. Each Show method instantiates
 * a UI prefab under the UI camera anchor and gives it this GameObject as a back-reference so the
 * screen can call back. Most full screens also become CurrentUI. Overlay dialogs turn collision
 * off on CurrentUI while they are open and back on when hidden. During play, Update copies the
 * world's distance into the player each frame.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Prefabs assigned in the Inspector, one per screen; each Show method instantiates its prefab,
    /// and an unassigned prefab makes Instantiate throw when that screen is first shown.
    /// </summary>
    public GameObject SplashScreenPrefab;
    public GameObject SplashScreen2Prefab;
    public GameObject MainMenuPrefab;
    public GameObject OptionsPrefab;
    public GameObject ObjectivesPrefab;
    public GameObject StatsPrefab;
    public GameObject StorePrefab;
	public GameObject ReviveScreenPrefab;
    public GameObject EndScreenPrefab;
    public GameObject CountDownPrefab;
    public GameObject PausePrefab;
    public GameObject HUDPrefab;
    public GameObject UnlockPuzzlePrefab;
    public GameObject ConfirmationPrefab;
    public GameObject PuzzleViewPrefab;
    public GameObject BuyCoinsPrefab;
    public GameObject TwitterAuthorizePrefab;
    public GameObject TwitterTweetPrefab;
    public GameObject FacebookPostPrefab;
    public GameObject RateAppPopUpPrefab;
    public GameObject UnlockObjectivePrefab;
    public GameObject PopUpPrefab;
    
    /// <summary>
    /// Live instances created from the prefabs above; a Show call overwrites its field each time,
    /// so only the most recent instance of a screen can be reached from here.
    /// </summary>
    private GameObject SplashScreen;
    private GameObject SplashScreen2;
    private GameObject MainMenu;
    private GameObject Options;
    private GameObject Objectives;
    private GameObject Stats;
    private GameObject Store;
	private GameObject ReviveScreen;
    private GameObject EndScreen;
    private GameObject CountDown;
    private GameObject Pause;
    private GameObject HUD;
    private GameObject UnlockPuzzle;
    private GameObject Confirmation;
    private GameObject PuzzleView;
    private GameObject BuyCoins;
    private GameObject TwitterAuthorize;
    private GameObject TwitterTweet;
    private GameObject FacebookPost;
    private GameObject RateAppPopUp;
    private GameObject UnlockObjective;
    private GameObject PopUp;
	
	/// <summary>
	/// Last state entered through ChangeState; ShowMenu and ShowStore branch on it, so it decides
	/// where a sub-screen returns to.
	/// </summary>
	private GameState currentState;
	
	/// <summary>
	/// The screen that overlay dialogs turn collision off and on for; those Show and Hide methods
	/// use it without a null check, and the splash Hide methods set it to null, so an overlay can
	/// only open once a later screen has set it.
	/// </summary>
	private GameObject CurrentUI;
	/// <summary>
	/// Parent of every instantiated UI screen; it is found by tag in Start, so every Show method
	/// depends on Start having run first.
	/// </summary>
	private GameObject UICameraAnchor;
    /// <summary>
    /// Found by tag in Start; AdAdapter is null-checked before each broadcast, while
    /// ObjectiveManager is used directly in the end state and when unlock dialogs close.
    /// </summary>
    private GameObject AdAdapter;
    private GameObject ObjectiveManager;
	
	/// <summary>
	/// Player is instantiated once on the first run and kept across restarts; PlayerComponent
	/// caches its Player component so Update can skip the lookup each frame.
	/// </summary>
	public GameObject PlayerPrefab;
    private GameObject Player;
    private Player PlayerComponent;
	
	/// <summary>
	/// One character prefab per CharacterEnum value; SetCharacterType copies the selected one into
	/// CharacterType, and the play state instantiates that prefab at the world's spawn point each
	/// run.
	/// </summary>
	public GameObject CharacterNinja;
    public GameObject CharacterPanda;
    public GameObject CharacterRaiden;
    public GameObject CharacterRedneck;
    public GameObject CharacterTurtle;
    private GameObject CharacterType;
	
	public GameObject GameWorld;
    
    public float storedTimeScale = 0;

    // Use this for initialization
    void Start()
    {
        // Caps rendering at 60 frames per second for the whole session.
        Application.targetFrameRate = 60;
		// Sets the selected character to the panda and saves it before SetCharacterType reads it,
		// so the panda is chosen on each launch whatever was stored before.
		PlayerInfo.Instance.PlayerCharacter = (int)CharacterEnum.CHAR_PANDA;
		PlayerInfo.Instance.Save();
		
		SetCharacterType();
		
		// These lookups must come before ChangeState below, because ShowSplashScreen parents the
		// splash under UICameraAnchor and the menu state checks AdAdapter.
		UICameraAnchor = GameObject.FindWithTag("UICameraAnchor");
        AdAdapter = GameObject.FindWithTag("AdWhirl");
        ObjectiveManager = GameObject.FindWithTag("ObjectiveManager");
		
		ChangeState(GameState.GS_SPLASH);
    }
	
	void Update()
    {
		// PlayerComponent is assigned together with Player in the play state, so the Player check
		// also guards it; until the first run Update does nothing, and between runs the distance
		// stops updating once isRunning is false.
		if(Player != null && PlayerComponent.isRunning)
		{
			PlayerComponent.Distance = GameWorld.GetComponent<GameWorld>().currentDistance;
		}
    }

    /// <summary>
    /// Only the four states below are handled; passing any other GameState leaves currentState
    /// unchanged and shows nothing.
    /// </summary>
    void ChangeState(GameState gs)
    {
        switch (gs)
        {
            case GameState.GS_SPLASH:
                currentState = GameState.GS_SPLASH;
                ShowSplashScreen();
                break;
            case GameState.GS_SPLASH2:
                currentState = GameState.GS_SPLASH2;
                ShowSplashScreen2();
                break;
            case GameState.GS_MAINMENU:
				// A banner is requested on the menu unless AdsLocked equals 1; DontRequireReceiver
				// keeps the broadcast silent if nothing under the adapter handles CreateBanner.
				if(AdAdapter != null && PlayerInfo.Instance.AdsLocked != 1)
				{
                	AdAdapter.BroadcastMessage("CreateBanner", true, SendMessageOptions.DontRequireReceiver);
				}
                currentState = GameState.GS_MAINMENU;
                ShowMainMenu();
                break;
            case GameState.GS_PLAY:
                AudioManager.musicPlayer.PlayGameMusic();
                currentState = GameState.GS_PLAY;
                // Clears the puzzle-piece tally for the new run; the end state later asks the same
                // component how many pieces are waiting to unlock.
                gameObject.GetComponent<PuzzlePieces>().Reset();
                Camera.main.BroadcastMessage("MidLayer");
            	
            
                // The Player object is reused across restarts; only the character model below is
                // recreated for every run.
                if(Player == null)
                {
                    Player = (GameObject)Instantiate(PlayerPrefab);
                    PlayerComponent = Player.GetComponent<Player>();
                }

                GameObject spawn = GameWorld.GetComponent<GameWorld>().spawnPoint;
                GameObject thecharacter = (GameObject)Instantiate(CharacterType, spawn.transform.position, spawn.transform.rotation);

				// Logs which character is being played; a PlayerCharacter value outside the five
				// enum cases logs nothing and play continues.
				if(FlurryAdapter.adapter != null)
				{
					switch(PlayerInfo.Instance.PlayerCharacter)
					{
					case (int)CharacterEnum.CHAR_NINJA:
						FlurryAdapter.adapter.LogEvent("Play as Ninja");
						break;
					case (int)CharacterEnum.CHAR_PANDA:
						FlurryAdapter.adapter.LogEvent("Play as Panda");
						break;
					case (int)CharacterEnum.CHAR_RAIDEN:
						FlurryAdapter.adapter.LogEvent("Play as Ancient");
						break;
					case (int)CharacterEnum.CHAR_REDNECK:
						FlurryAdapter.adapter.LogEvent("Play as Redneck");
						break;
					case (int)CharacterEnum.CHAR_TURTLE:
						FlurryAdapter.adapter.LogEvent("Play as Turtle");
						break;
					}
					
				}
				
			
                // reset player
                PlayerComponent.Reset(thecharacter);
                
				// The world is given this manager and the new character before SetupWorld is
				// broadcast, so its setup can already use both.
				GameWorld.GetComponent<GameWorld>().SceneManager = gameObject;
				GameWorld.GetComponent<GameWorld>().characterObj = thecharacter;
				GameWorld.BroadcastMessage("SetupWorld");
                
                // ShowHUD makes the HUD the CurrentUI for dialogs opened during play and reads
                // Player, which exists by this point.
                ShowHUD();
                Player.SendMessage("ResetAudio", SendMessageOptions.DontRequireReceiver);
                // The banner is removed for play whether or not ads are locked.
                if(AdAdapter != null)
				{
                	AdAdapter.BroadcastMessage("DestroyBanner", SendMessageOptions.DontRequireReceiver);
				}
				// Starts a timed analytics event that the end state closes with EndTimedEvent.
				if(FlurryAdapter.adapter != null)
				{
					FlurryAdapter.adapter.LogEvent("Playing Game", true);
				}
                break;
            case GameState.GS_ENDSCREEN:
				if(AdAdapter != null && PlayerInfo.Instance.AdsLocked != 1)
				{
                	AdAdapter.BroadcastMessage("CreateBanner", true, SendMessageOptions.DontRequireReceiver);
				}
                
                // Player must already exist here; within this class the end state is entered only
                // from GameOver, after a run has created it.
                Player.BroadcastMessage("Dead");

                currentState = GameState.GS_ENDSCREEN;
                ShowEndScreen();
                // ShowEndScreen runs first so CurrentUI is the end screen when an unlock dialog
                // turns its collision off. At most one dialog opens here: puzzle pieces win, and
                // HidePuzzleUnlock then opens the objective dialog if objectives were also just
                // unlocked. Example: 2 pieces and 1 objective show the puzzle dialog, then the
                // objective dialog after it closes.
                if(gameObject.GetComponent<PuzzlePieces>().GetNumPiecesToUnlock() > 0)
                {
                    ShowPuzzleUnlock();
                }
                else if(ObjectiveManager.GetComponent<UnlockableManager>().NumJustUnlocked() > 0)
                {
                    ShowObjectiveUnlock();
                }
				
				if(FlurryAdapter.adapter != null)
				{
					FlurryAdapter.adapter.EndTimedEvent("Playing Game");
				}
				
				DataCollector.OutputData();
				
                break;
        }
    }
	
	/// <summary>
	/// Maps the saved PlayerCharacter to its prefab; a value outside the five cases leaves
	/// CharacterType as it was, which is null if nothing was chosen before.
	/// </summary>
	public void SetCharacterType()
	{
		switch(PlayerInfo.Instance.PlayerCharacter)
		{
		case (int)CharacterEnum.CHAR_NINJA:
			CharacterType = CharacterNinja;
			break;
		case (int)CharacterEnum.CHAR_PANDA:
			CharacterType = CharacterPanda;
			break;
		case (int)CharacterEnum.CHAR_RAIDEN:
			CharacterType = CharacterRaiden;
			break;
		case (int)CharacterEnum.CHAR_REDNECK:
			CharacterType = CharacterRedneck;
			break;
		case (int)CharacterEnum.CHAR_TURTLE:
			CharacterType = CharacterTurtle;
			break;
		}
	}

    /// <summary>
    /// Hides the pause screen and starts a countdown under the UI anchor; the countdown gets this
    /// manager so it can call back, and CountDownDone re-enables collision on the HUD.
    /// </summary>
    public void ResumeGame()
    {
        HidePauseScreen();
        CountDown = (GameObject)Instantiate(CountDownPrefab, UICameraAnchor.transform.position, UICameraAnchor.transform.rotation);
        CountDown.transform.parent = UICameraAnchor.transform;
        CountDown.transform.localScale = new Vector3(1, 1, 1);
        CountDown.GetComponent<Countdown>().SceneManager = gameObject;
    }

    /// <summary>
    /// Shared teardown for leaving a run: hides screens, clears every block chain and destroys the
    /// current character model, while the Player object itself is kept for the next run.
    /// </summary>
    void CleanUpWorld()
    {
        HideAll();
        BlockChain.ClearAllChains(true);
        if (PlayerComponent.Character != null)
            Destroy(PlayerComponent.Character);
    }

    //used when player pause and want to back to main menu
    public void RebootToMain()
    {
        // Time scale is reset to normal before teardown so the menu runs at normal speed even when
        // it is reached from a paused game.
        Time.timeScale = 1.0f;
        CleanUpWorld();
        ChangeState(GameState.GS_MAINMENU);
    }

    /// <summary>
    /// Same teardown as RebootToMain, but re-enters play; ChangeState then reuses the existing
    /// Player and spawns a fresh character at the spawn point.
    /// </summary>
    public void RestartGame()
    {
        Time.timeScale = 1.0f;
        CleanUpWorld();
        ChangeState(GameState.GS_PLAY);
    }

    /// <summary>
    /// Tears the run down and enters the end state, which tells the player it is dead, shows the
    /// end screen and opens any unlock dialog.
    /// </summary>
    public void GameOver()
    {
        HideAll();
        CleanUpWorld();
        ChangeState(GameState.GS_ENDSCREEN);
    }

    /// <summary>
    /// Offers a revive before ending the run; the revive screen gets this manager, the world and
    /// the player so it can act on the choice.
    /// </summary>
    public void CheckRevive()
    {
        ShowReviveScreen();
    }

    /// <summary>
    /// Forwards the revive to the game world, passing useInvincibility as the ReviveWorld argument.
    /// </summary>
    public void RevivePlayer(bool useInvincibility)
    {
        GameWorld.BroadcastMessage("ReviveWorld", useInvincibility);
    }

    /// <summary>
    /// Same as RevivePlayer(true), except the player is first told the invincible revive was used,
    /// before the world is revived.
    /// </summary>
    public void InvincibleRevivePlayer()
    {
        Player.BroadcastMessage("UsedInvincibleRevive");
        GameWorld.BroadcastMessage("ReviveWorld", true);
    }

    /// <summary>
    /// Returns null until the first run has created the Player, because PlayerComponent is assigned
    /// only then.
    /// </summary>
    public Player GetPlayerComponent()
    {
        if (Player == null)
            return null;
        return PlayerComponent;
    }


    /// <summary>
    /// A new splash is created on each call and becomes CurrentUI; HideSplashScreen broadcasts Hide
    /// to it and clears CurrentUI.
    /// </summary>
    public void ShowSplashScreen()
    {
        SplashScreen = (GameObject)Instantiate(SplashScreenPrefab, UICameraAnchor.transform.position, UICameraAnchor.transform.rotation);
        SplashScreen.transform.parent = UICameraAnchor.transform;
        SplashScreen.transform.localScale = new Vector3(1, 1, 1);
        SplashScreen.GetComponent<SplashScreen>().SceneManager = gameObject;
        CurrentUI = SplashScreen;
    }

    public void HideSplashScreen()
    {
        SplashScreen.BroadcastMessage("Hide");
        CurrentUI = null;
    }

    public void ShowSplashScreen2()
    {
        SplashScreen2 = (GameObject)Instantiate(SplashScreen2Prefab, UICameraAnchor.transform.position, UICameraAnchor.transform.rotation);
        SplashScreen2.transform.parent = UICameraAnchor.transform;
        SplashScreen2.transform.localScale = new Vector3(1, 1, 1);
        SplashScreen2.GetComponent<SplashScreen2>().SceneManager = gameObject;
        CurrentUI = SplashScreen2;
    }

    public void HideSplashScreen2()
    {
        SplashScreen2.BroadcastMessage("Hide");
        CurrentUI = null;
    }

    /// <summary>
    /// Returns from a sub-screen to whatever fits the current state: main menu, pause screen during
    /// play, or end screen. In the end state, fromStore true starts a new run instead of reopening
    /// the end screen. Any other state shows nothing.
    /// </summary>
    public void ShowMenu(bool fromStore)
    {
        switch (currentState)
        {
            case GameState.GS_MAINMENU:
                ShowMainMenu();
                break;
            case GameState.GS_PLAY:
                ShowPauseScreen();
                break;
            case GameState.GS_ENDSCREEN:
                if (fromStore)
                    RestartGame();
                else
                    ShowEndScreen();
                break;
        }
    }

    /// <summary>
    /// The main menu instance is kept and resumed on later visits; only the first visit
    /// instantiates it, and it becomes CurrentUI either way.
    /// </summary>
    public void ShowMainMenu()
    {
        AudioManager.musicPlayer.PlayTitleMusic();
        if (MainMenu != null)
        {
            MainMenu.GetComponent<MainMenu>().Resume();
            CurrentUI = MainMenu;
        }
        else
        {
            MainMenu = (GameObject)Instantiate(MainMenuPrefab, UICameraAnchor.transform.position, UICameraAnchor.transform.rotation);
            MainMenu.transform.parent = UICameraAnchor.transform;
            MainMenu.transform.localScale = new Vector3(1, 1, 1);
            MainMenu.GetComponent<MainMenu>().SceneManager = gameObject;
            CurrentUI = MainMenu;
        }
    }
    public void HideMainMenu()
    {
        
    }
    /// <summary>
    /// Each pause creates a new pause screen with the Player passed in and makes it CurrentUI;
    /// HidePauseScreen asks its component to hide.
    /// </summary>
    public void ShowPauseScreen()
    {
        AudioManager.musicPlayer.PlayTitleMusic();
        Pause = (GameObject)Instantiate(PausePrefab, UICameraAnchor.transform.position, UICameraAnchor.transform.rotation);
        Pause.transform.parent = UICameraAnchor.transform;
        Pause.transform.localScale = new Vector3(1, 1, 1);
        Pause.GetComponent<Pause>().SceneManager = gameObject;
        Pause.GetComponent<Pause>().Player = Player;
        CurrentUI = Pause;
    }
    public void HidePauseScreen()
    {
        // Checks both the object and its component, so calling it with no pause screen, or after
        // the pause screen was destroyed, does nothing.
        if (Pause != null && Pause.GetComponent<Pause>() != null)
            Pause.GetComponent<Pause>().Hide();
    }

    /// <summary>
    /// The HUD sits at the anchor's position plus 5 on local z, while full screens such as the
    /// store use minus 5 and dialogs minus 10; example: an anchor at z 0 puts the HUD at 5, the
    /// store at -5 and a dialog at -10.
    /// </summary>
    public void ShowHUD()
    {
        HUD = (GameObject)Instantiate(HUDPrefab);
        HUD.transform.parent = UICameraAnchor.transform;
        HUD.transform.localScale = new Vector3(1, 1, 1);
        HUD.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z+5);
        HUD.transform.localRotation = UICameraAnchor.transform.rotation;
        HUD.GetComponent<HUD>().SceneManager = gameObject;
        HUD.GetComponent<HUD>().Player = Player.GetComponent<Player>();
        
        CurrentUI = HUD;
    }
    public void HideHUD()
    {
        HUD.GetComponent<HUD>().Hide();
    }
    /// <summary>
    /// Re-enables collision on the HUD's children when the countdown ends; with no HUD instance it
    /// does nothing.
    /// </summary>
    public void CountDownDone()
    {
        if (HUD != null)
            HUD.GetComponent<HUD>().BroadcastMessage("TurnOnCollision");
    }

    /// <summary>
    /// The store becomes CurrentUI, so dialogs opened from it, such as buying coins, turn its
    /// collision off and on.
    /// </summary>
    public void ShowStore()
    {
        Store = (GameObject)Instantiate(StorePrefab);
        Store.transform.parent = UICameraAnchor.transform;
        Store.transform.localScale = new Vector3(1, 1, 1);
        Store.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        Store.transform.localRotation = UICameraAnchor.transform.rotation;
        Store.GetComponent<Store>().SceneManager = gameObject;
        CurrentUI = Store;

        // Only in the end state is the store told GameToRestart; ShowMenu with fromStore in that
        // state starts a new run.
        if (currentState == GameState.GS_ENDSCREEN)
        {
            Store.BroadcastMessage("GameToRestart");
        }
    }
    public void HideStore()
    {
        Store.GetComponent<Store>().Hide();
    }

    public void ShowOptions()
    {
        Options = (GameObject)Instantiate(OptionsPrefab);
        Options.transform.parent = UICameraAnchor.transform;
        Options.transform.localScale = new Vector3(1, 1, 1);
        Options.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        Options.transform.localRotation = UICameraAnchor.transform.rotation;
        Options.GetComponent<Options>().SceneManager = gameObject;
        CurrentUI = Options;
    }
    public void HideOptions()
    {
    }

    public void ShowObjectives()
    {
        Objectives = (GameObject)Instantiate(ObjectivesPrefab);
        Objectives.transform.parent = UICameraAnchor.transform;
        Objectives.transform.localScale = new Vector3(1, 1, 1);
        Objectives.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        Objectives.transform.localRotation = UICameraAnchor.transform.rotation;
        Objectives.GetComponent<Objectives>().SceneManager = gameObject;
        CurrentUI = Objectives;
    }
    public void HideObjectives()
    {
    }

    public void ShowStats()
    {
        Stats = (GameObject)Instantiate(StatsPrefab);
        Stats.transform.parent = UICameraAnchor.transform;
        Stats.transform.localScale = new Vector3(1, 1, 1);
        Stats.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        Stats.transform.localRotation = UICameraAnchor.transform.rotation;
        Stats.GetComponent<Stats>().SceneManager = gameObject;
        CurrentUI = Stats;
    }
    public void HideStats()
    {
    }

    /// <summary>
    /// Takes over CurrentUI from the HUD; the end state relies on this to route unlock dialogs to
    /// the end screen.
    /// </summary>
    public void ShowEndScreen()
    {
        AudioManager.musicPlayer.PlayTitleMusic();
        EndScreen = (GameObject)Instantiate(EndScreenPrefab, UICameraAnchor.transform.position, UICameraAnchor.transform.rotation);
        EndScreen.transform.parent = UICameraAnchor.transform;
        EndScreen.transform.localScale = new Vector3(1, 1, 1);
        EndScreen.GetComponent<EndScreen>().SceneManager = gameObject;
        EndScreen.GetComponent<EndScreen>().Player = Player;
        EndScreen.GetComponent<EndScreen>().SceneManager = gameObject;
        CurrentUI = EndScreen;
    }
    public void HideEndScreen()
    {
    }

    /// <summary>
    /// Unlike the other full screens, the revive screen does not become CurrentUI, so a dialog
    /// opened over it turns collision off on the screen that was current before.
    /// </summary>
    public void ShowReviveScreen()
    {
        ReviveScreen = (GameObject)Instantiate(ReviveScreenPrefab, UICameraAnchor.transform.position, UICameraAnchor.transform.rotation);
		ReviveScreen.transform.parent = UICameraAnchor.transform;
		ReviveScreen.transform.localScale = new Vector3(1, 1, 1);
		ReviveScreen.GetComponent<ReviveScreen>().SceneManagerGOB = gameObject;
        ReviveScreen.GetComponent<ReviveScreen>().GameWorldGOB = GameWorld;
        ReviveScreen.GetComponent<ReviveScreen>().PlayerGOB = Player;
    }

    /// <summary>
    /// Turns collision off on the screen beneath while this dialog is open; HidePuzzleUnlock turns
    /// it back on.
    /// </summary>
    public void ShowPuzzleUnlock()
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        UnlockPuzzle = (GameObject)Instantiate(UnlockPuzzlePrefab);
        UnlockPuzzle.transform.parent = UICameraAnchor.transform;
        UnlockPuzzle.transform.localScale = new Vector3(1, 1, 1);
        UnlockPuzzle.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 10);
        UnlockPuzzle.transform.localRotation = UICameraAnchor.transform.rotation;
        UnlockPuzzle.GetComponent<NewMysteryUnlock>().SceneManager = gameObject;
    }
    /// <summary>
    /// After the puzzle dialog closes, opens the objective unlock if objectives were also just
    /// unlocked, keeping the puzzle-first order used in the end state.
    /// </summary>
    public void HidePuzzleUnlock()
    {
        CurrentUI.BroadcastMessage("TurnOnCollision");
        UnlockPuzzle.GetComponent<NewMysteryUnlock>().Hide();
        if(ObjectiveManager.GetComponent<UnlockableManager>().NumJustUnlocked() > 0)
        {
            ShowObjectiveUnlock();
        }
    }

    /// <summary>
    /// Gets the objective manager as well as this manager, so the dialog can read what was just
    /// unlocked.
    /// </summary>
    public void ShowObjectiveUnlock()
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        UnlockObjective = (GameObject)Instantiate(UnlockObjectivePrefab);
        UnlockObjective.transform.parent = UICameraAnchor.transform;
        UnlockObjective.transform.localScale = new Vector3(1, 1, 1);
        UnlockObjective.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 10);
        UnlockObjective.transform.localRotation = UICameraAnchor.transform.rotation;
        UnlockObjective.GetComponent<ObjectiveUnlock>().SceneManager = gameObject;
        UnlockObjective.GetComponent<ObjectiveUnlock>().ObjectiveManager = ObjectiveManager;
    }
    public void HideObjectiveUnlock()
    {
        CurrentUI.BroadcastMessage("TurnOnCollision");
        UnlockObjective.GetComponent<ObjectiveUnlock>().Hide();
    }

    /// <summary>
    /// Passes the object that asked for the pop-up and the text to the dialog component, and turns
    /// collision off on CurrentUI until HidePopUp.
    /// </summary>
    public void ShowPopUp(GameObject needConfirmed, string message)
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        PopUp = (GameObject)Instantiate(PopUpPrefab);
        PopUp.transform.parent = UICameraAnchor.transform;
        PopUp.transform.localScale = new Vector3(1, 1, 1);
        PopUp.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 10);
        PopUp.transform.localRotation = UICameraAnchor.transform.rotation;
        PopUp.GetComponent<PopUp>().SceneManager = gameObject;
        PopUp.GetComponent<PopUp>().SetConfirmingObject(needConfirmed);
        PopUp.GetComponent<PopUp>().SetMessage(message);
    }
    public void HidePopUp()
    {
        CurrentUI.BroadcastMessage("TurnOnCollision");
        PopUp.GetComponent<PopUp>().Hide();
    }

    /// <summary>
    /// Built the same way as the pop-up: the requesting object and message go to the Confirmation
    /// component, and HideConfirmation restores collision.
    /// </summary>
    public void ShowConfirmation(GameObject needConfirmed, string message)
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        Confirmation = (GameObject)Instantiate(ConfirmationPrefab);
        Confirmation.transform.parent = UICameraAnchor.transform;
        Confirmation.transform.localScale = new Vector3(1, 1, 1);
        Confirmation.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 10);
        Confirmation.transform.localRotation = UICameraAnchor.transform.rotation;
        Confirmation.GetComponent<Confirmation>().SceneManager = gameObject;
        Confirmation.GetComponent<Confirmation>().SetConfirmingObject(needConfirmed);
        Confirmation.GetComponent<Confirmation>().SetMessage(message);
    }
    public void HideConfirmation()
    {
        CurrentUI.BroadcastMessage("TurnOnCollision");
        Confirmation.GetComponent<Confirmation>().Hide();
    }

    public void ShowBuyCoins()
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        BuyCoins = (GameObject)Instantiate(BuyCoinsPrefab);
        BuyCoins.transform.parent = UICameraAnchor.transform;
        BuyCoins.transform.localScale = new Vector3(1, 1, 1);
        BuyCoins.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 10);
        BuyCoins.transform.localRotation = UICameraAnchor.transform.rotation;
        BuyCoins.GetComponent<BuyCoins>().SceneManager = gameObject;
    }
    /// <summary>
    /// Broadcasts UpdateInfo to the screen beneath before turning its collision back on and hiding
    /// the coin dialog.
    /// </summary>
    public void HideBuyCoins()
    {
        CurrentUI.BroadcastMessage("UpdateInfo");
        CurrentUI.BroadcastMessage("TurnOnCollision");
        BuyCoins.GetComponent<BuyCoins>().Hide();
    }

    /// <summary>
    /// Becomes CurrentUI, so dialogs opened from it act on the puzzle view; the StoreCharacter
    /// argument selects which character's puzzle is shown.
    /// </summary>
    public void ShowPuzzleView(StoreCharacter ch)
    {
        PuzzleView = (GameObject)Instantiate(PuzzleViewPrefab);
        PuzzleView.transform.parent = UICameraAnchor.transform;
        PuzzleView.transform.localScale = new Vector3(1, 1, 1);
        PuzzleView.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        PuzzleView.transform.localRotation = UICameraAnchor.transform.rotation;
        PuzzleView.GetComponent<PuzzleView>().SceneManager = gameObject;
        PuzzleView.GetComponent<PuzzleView>().SetCharacterPuzzle(ch);
        CurrentUI = PuzzleView;
    }
    public void HidePuzzleView()
    {
        PuzzleView.GetComponent<PuzzleView>().Hide();
    }

    /// <summary>
    /// An open tweet dialog is closed first; its Hide turns collision on again just before this
    /// method turns it off for the authorize dialog. The truth test on a Unity object is false once
    /// it has been destroyed.
    /// </summary>
    public void ShowTwitterAuthorize()
    {
        if(TwitterTweet)
        {
            HideTwitterTweet();
        }
        CurrentUI.BroadcastMessage("TurnOffCollision");
        TwitterAuthorize = (GameObject)Instantiate(TwitterAuthorizePrefab);
        TwitterAuthorize.transform.parent = UICameraAnchor.transform;
        TwitterAuthorize.transform.localScale = new Vector3(1, 1, 1);
        TwitterAuthorize.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        TwitterAuthorize.transform.localRotation = UICameraAnchor.transform.rotation;
    }
    public void HideTwitterAuthorize()
    {
        CurrentUI.BroadcastMessage("TurnOnCollision");
    }

    /// <summary>
    /// Gets the Player and this manager; HideTwitterTweet restores collision on CurrentUI when it
    /// closes.
    /// </summary>
    public void ShowTwitterTweet()
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        TwitterTweet = (GameObject)Instantiate(TwitterTweetPrefab);
        TwitterTweet.transform.parent = UICameraAnchor.transform;
        TwitterTweet.transform.localScale = new Vector3(1, 1, 1);
        TwitterTweet.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        TwitterTweet.transform.localRotation = UICameraAnchor.transform.rotation;
        TwitterTweet.GetComponent<TwitterTweet>().Player = Player;
        TwitterTweet.GetComponent<TwitterTweet>().SceneManager = gameObject;
    }
    /// <summary>
    /// Returns early when no tweet dialog exists, so ShowTwitterAuthorize can call it without
    /// checking first.
    /// </summary>
    public void HideTwitterTweet()
    {
        if(TwitterTweet == null)
        {
            return;
        }
        CurrentUI.BroadcastMessage("TurnOnCollision");
        TwitterTweet.GetComponent<TwitterTweet>().Hide();
    }

    /// <summary>
    /// Set up like the tweet dialog, with the Player and this manager passed to its component.
    /// </summary>
    public void ShowFacebookPost()
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        FacebookPost = (GameObject)Instantiate(FacebookPostPrefab);
        FacebookPost.transform.parent = UICameraAnchor.transform;
        FacebookPost.transform.localScale = new Vector3(1, 1, 1);
        FacebookPost.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 5);
        FacebookPost.transform.localRotation = UICameraAnchor.transform.rotation;
        FacebookPost.GetComponent<FacebookPost>().Player = Player;
        FacebookPost.GetComponent<FacebookPost>().SceneManager = gameObject;
    }
    /// <summary>
    /// Returns early when no post dialog exists, so collision is only turned back on for a dialog
    /// that was opened.
    /// </summary>
    public void HideFacebookPost()
    {
        if(FacebookPost == null)
        {
            return;
        }
        CurrentUI.BroadcastMessage("TurnOnCollision");
        FacebookPost.GetComponent<FacebookPost>().Hide();
    }

    /// <summary>
    /// The rating pop-up gets this component directly, not the GameObject that the other screens
    /// receive.
    /// </summary>
    public void ShowRateAppPopUp()
    {
        CurrentUI.BroadcastMessage("TurnOffCollision");
        RateAppPopUp = (GameObject)Instantiate(RateAppPopUpPrefab);
        RateAppPopUp.transform.parent = UICameraAnchor.transform;
        RateAppPopUp.transform.localScale = new Vector3(1, 1, 1);
        RateAppPopUp.transform.localPosition = new Vector3(UICameraAnchor.transform.position.x, UICameraAnchor.transform.position.y, UICameraAnchor.transform.position.z - 10);
        RateAppPopUp.transform.localRotation = UICameraAnchor.transform.rotation;
        RateAppPopUp.GetComponent<RatePopUp>().sceneManager = this;
    }
    public void HideRateAppPopUp()
    {
        CurrentUI.BroadcastMessage("TurnOnCollision");
        RateAppPopUp.GetComponent<RatePopUp>().Hide();
    }

    /// <summary>
    /// Calls Hide for each screen instance that still exists; Unity's null comparison also treats
    /// destroyed instances as absent. Hiding a splash also clears CurrentUI.
    /// </summary>
    private void HideAll()
    {
        if (SplashScreen != null)
            HideSplashScreen();

        if (MainMenu != null)
            HideMainMenu();

        if (Options != null)
            HideOptions();

        if (Objectives != null)
            HideObjectives();

        if (Stats != null)
            HideStats();
        
        if (Store != null)
            HideStore();

        if (EndScreen != null)
            HideEndScreen();

        if (Pause != null)
            HidePauseScreen();

        if (HUD != null)
            HideHUD();
    }

	/// <summary>
	/// Forwards combo text to the HUD; when no HUD instance exists, such as before the first run,
	/// the call does nothing.
	/// </summary>
	public void ShowComboText(ComboType type)
	{
        if (HUD != null)
			HUD.GetComponent<HUD>().ShowComboText(type);
	}
}
