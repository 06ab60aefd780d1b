using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void EveryCatalogueItemConfirmedThroughItsRowTakesItsCostAndStoresIt()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        GameObject store = OpenStore();

        StorePowerUpItem[] powerUps = store.GetComponentsInChildren<StorePowerUpItem>();
        Assert.Equal(StoreInfo.Instance.PowerUps.Count, powerUps.Length);
        foreach (StorePowerUpItem row in powerUps)
        {
            // Coins for every level, then each upgrade in turn up to the max level
            PlayerInfo.Instance.CurrentCoins = row.item.Cost.Sum();
            for (int level = 1; level <= row.item.Cost.Length; level++)
            {
                BuyThroughConfirmation(row.gameObject);
                Assert.Equal(level, PowerUpLevel(row.item.Name));
            }
            Assert.Equal(0, PlayerInfo.Instance.CurrentCoins);
            Assert.Equal(5, row.item.Level);
        }

        StoreSingleUseItem[] singleUses = store.GetComponentsInChildren<StoreSingleUseItem>();
        Assert.Equal(StoreInfo.Instance.SingleUses.Count, singleUses.Length);
        foreach (StoreSingleUseItem row in singleUses)
        {
            PlayerInfo.Instance.CurrentCoins = row.item.Cost;
            int stock = Stock(row.item.Name);
            BuyThroughConfirmation(row.gameObject);
            Assert.Equal(0, PlayerInfo.Instance.CurrentCoins);
            Assert.Equal(stock + 1, Stock(row.item.Name));
        }

        Assert.Equal(StoreInfo.Instance.Characters.Count, store.GetComponentsInChildren<StoreCharacterItem>().Length);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AudioManagerAppliesTheSavedVolumesAtStart()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        PlayerInfo.Instance.MusicVolumeLevel = 0.2f;
        PlayerInfo.Instance.EffectsVolumeLevel = 0.7f;

        EngineHost.BeginLoad();
        GameObject audio = Make("AudioManager", null, typeof(AudioManager));
        GameObject music = Make("Music", audio, typeof(MusicPlayer));
        GameObject effects = Make("Effects", audio, typeof(EffectPlayer));
        EngineHost.EndLoad();
        EngineHost.Frame();

        Assert.Equal(0.2f, music.GetComponent<AudioSource>().volume);
        Assert.NotEmpty(effects.GetComponents<AudioSource>());
        Assert.All(effects.GetComponents<AudioSource>(), source => Assert.Equal(0.7f, source.volume));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PlayerDeadPostsTheRunsDistanceCoinsAndScore()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();

        EngineHost.BeginLoad();
        GameObject social = Make("SocialInterface", null, typeof(SocialInterface));
        social.tag = "SocialInterface";
        SocialInterface socialInterface = social.GetComponent<SocialInterface>();
        // Boards of this test's own, as the platform keeps scores for the whole process
        string run = System.Guid.NewGuid().ToString();
        socialInterface.distanceLeaderboardId = "distance " + run;
        socialInterface.coinsLeaderboardId = "coins " + run;
        socialInterface.scoreLeaderboardId = "score " + run;
        Make("ObjectiveManager", null, typeof(UnlockableManager)).tag = "ObjectiveManager";
        Player player = Make("Player", null, typeof(Player)).GetComponent<Player>();
        GameObject character = Make("Character", null);
        EngineHost.EndLoad();
        EngineHost.Frame();

        player.Reset(character);
        player.Distance = 321.7f;
        player.Coins = 42;
        player.Score = 9000;
        player.SendMessage("Dead");

        Assert.Equal(321, LoadedScore(socialInterface.distanceLeaderboardId));
        Assert.Equal(42, LoadedScore(socialInterface.coinsLeaderboardId));
        Assert.Equal(9000, LoadedScore(socialInterface.scoreLeaderboardId));
        Assert.Empty(EngineHost.Errors);
    }

    // A tap on the row, then Yes on the confirmation it opens
    static void BuyThroughConfirmation(GameObject row)
    {
        row.SendMessage("OnClick");
        GameObject yes = EngineHost.SceneObjects().Single(g => g.GetComponent<ConfirmationBtnYes>() != null);
        yes.SendMessage("OnClick");
        EngineHost.Frame();
    }

    static int PowerUpLevel(string name)
    {
        Dictionary<string, int> levels = new Dictionary<string, int> {
            { "Mystery Puzzles", PlayerInfo.Instance.PuzzlePowerUpLevel },
            { "Invincibility", PlayerInfo.Instance.InvincibleLevel },
            { "Slow Time", PlayerInfo.Instance.SlowLevel },
            { "Magnet", PlayerInfo.Instance.MagnetLevel },
            { "Turbo", PlayerInfo.Instance.BoostLevel },
            { "Giant Coin", PlayerInfo.Instance.BigCoinLevel },
            { "Combo Boost", PlayerInfo.Instance.MultiplierLevel },
        };
        return levels[name];
    }

    static int Stock(string name)
    {
        Dictionary<string, int> stock = new Dictionary<string, int> {
            { "Puzzle Piece", PiecesUnlocked() },
            { "Start Boost", PlayerInfo.Instance.StartBoost },
            { "Super Start", PlayerInfo.Instance.SuperStart },
            { "Revive", PlayerInfo.Instance.Revive },
            { "Super Revive", PlayerInfo.Instance.SuperRevive },
            { "Hard Mode", PlayerInfo.Instance.HardMode },
        };
        return stock[name];
    }

    static int PiecesUnlocked()
    {
        string[] puzzles = { "NinjaPuzzle", "PandaPuzzle", "RaidenPuzzle", "RedneckPuzzle", "TurtlePuzzle" };
        return puzzles.Sum(p => Enumerable.Range(1, 9).Count(i => PlayerInfo.Instance.GetPuzzlePiece(p + i) != 0));
    }

    static long LoadedScore(string board)
    {
        long value = -1;
        Social.LoadScores(board, scores => value = scores.Single(s => s.userID == Social.localUser.id).value);
        return value;
    }

    // The SceneManager with the prefabs the store uses, booted, then the store screen opened and listed
    static GameObject OpenStore()
    {
        EngineHost.BeginLoad();
        GameObject manager = Make("SceneManager", null, typeof(SceneManager), typeof(PuzzlePieces));
        manager.tag = "SceneManager";
        Make("UICameraAnchor", null).tag = "UICameraAnchor";
        Make("ObjectiveManager", null, typeof(UnlockableManager)).tag = "ObjectiveManager";
        SceneManager scenes = manager.GetComponent<SceneManager>();
        scenes.SplashScreenPrefab = SplashPrefab();
        scenes.StorePrefab = StorePrefab();
        scenes.ConfirmationPrefab = ConfirmationPrefab();
        scenes.UnlockPuzzlePrefab = UnlockPuzzlePrefab();
        EngineHost.EndLoad();

        EngineHost.Frame();
        scenes.ShowStore();
        EngineHost.Frame();
        return EngineHost.SceneObjects().Single(g => g.GetComponent<Store>() != null);
    }

    static GameObject SplashPrefab()
    {
        GameObject splash = Make("SplashScreen", null, typeof(SplashScreen), typeof(Animation));
        splash.GetComponent<Animation>().AddClip(new AnimationClip("SplashIntro", 100f, false), "SplashIntro");
        splash.GetComponent<SplashScreen>().Background = Make("Background", splash, typeof(UISprite));
        splash.GetComponent<SplashScreen>().Logo = Make("Logo", splash, typeof(UISprite));
        return Prefab(splash);
    }

    static GameObject StorePrefab()
    {
        GameObject root = Make("Store", null, typeof(Store));
        Store store = root.GetComponent<Store>();
        store.TotalCoins = Make("TotalCoins", root, typeof(UILabel));
        store.MoreCoinsButton = Make("MoreCoins", root);
        store.BackButton = Make("StoreBtnBack", root, typeof(BoxCollider));
        store.BackLabel = Make("BackLabel", store.BackButton, typeof(UILabel), typeof(UILocalize));
        store.StorePanel = Make("StorePanel", root);
        store.StoreGrid = Make("StoreGrid", store.StorePanel);

        GameObject divider = Make("Divider", null, typeof(StoreDivider), typeof(BoxCollider));
        divider.GetComponent<StoreDivider>().label = Make("Label", divider, typeof(UILabel), typeof(UILocalize));
        store.DividerPrefab = Prefab(divider);

        GameObject powerUp = Make("PowerUp", null, typeof(StorePowerUpItem), typeof(BoxCollider));
        StorePowerUpItem powerUpItem = powerUp.GetComponent<StorePowerUpItem>();
        powerUpItem.Level = Make("Level", powerUp, typeof(UISprite));
        powerUpItem.Cost = Make("Cost", powerUp, typeof(UILabel));
        powerUpItem.Name = Make("Name", powerUp, typeof(UILabel), typeof(UILocalize));
        powerUpItem.Description = Make("Description", powerUp, typeof(UILabel), typeof(UILocalize));
        powerUpItem.Icon = Make("Icon", powerUp, typeof(UISprite));
        powerUpItem.Arrow = Make("Arrow", powerUp, typeof(UISprite));
        store.PowerUpPrefab = Prefab(powerUp);

        GameObject singleUse = Make("SingleUse", null, typeof(StoreSingleUseItem), typeof(BoxCollider));
        StoreSingleUseItem singleUseItem = singleUse.GetComponent<StoreSingleUseItem>();
        singleUseItem.Amount = Make("Amount", singleUse, typeof(UILabel));
        singleUseItem.Cost = Make("Cost", singleUse, typeof(UILabel));
        singleUseItem.Name = Make("Name", singleUse, typeof(UILabel), typeof(UILocalize));
        singleUseItem.Description = Make("Description", singleUse, typeof(UILabel), typeof(UILocalize));
        singleUseItem.Icon = Make("Icon", singleUse, typeof(UISprite));
        singleUseItem.Arrow = Make("Arrow", singleUse, typeof(UISprite));
        store.SingleUsePrefab = Prefab(singleUse);

        GameObject character = Make("Character", null, typeof(StoreCharacterItem), typeof(BoxCollider));
        StoreCharacterItem characterItem = character.GetComponent<StoreCharacterItem>();
        characterItem.Name = Make("Name", character, typeof(UILabel));
        characterItem.Icon = Make("Icon", character, typeof(UISprite));
        characterItem.Selected = Make("Selected", character, typeof(UILabel));
        characterItem.PuzzlePieces = Make("PuzzlePieces", character, typeof(UILabel));
        characterItem.Arrow = Make("Arrow", character, typeof(UISprite));
        characterItem.Cost = Make("Cost", character, typeof(UILabel));
        store.CharacterPrefab = Prefab(character);

        return Prefab(root);
    }

    static GameObject ConfirmationPrefab()
    {
        GameObject root = Make("Confirmation", null, typeof(Confirmation));
        GameObject panel = Make("Panel", root);
        root.GetComponent<Confirmation>().Message = Make("Message", panel, typeof(UILabel), typeof(UILocalize));
        Make("ConfirmationBtnYes", panel, typeof(ConfirmationBtnYes), typeof(BoxCollider));
        Make("ConfirmationBtnNo", panel, typeof(ConfirmationBtnNo), typeof(BoxCollider));
        return Prefab(root);
    }

    static GameObject UnlockPuzzlePrefab()
    {
        GameObject root = Make("NewMysteryUnlock", null, typeof(NewMysteryUnlock), typeof(Animation));
        NewMysteryUnlock unlock = root.GetComponent<NewMysteryUnlock>();
        unlock.CharacterName = Make("CharacterName", root, typeof(UILabel));
        unlock.PuzzlePieceName = Make("PuzzlePieceName", root, typeof(UILabel));
        unlock.Duplicate = Make("Duplicate", root, typeof(UILabel));
        unlock.Continue = Make("Continue", root, typeof(BoxCollider));
        unlock.PuzzleImages = Enumerable.Range(1, 9).Select(i => Make("Piece" + i, root, typeof(UISprite))).ToArray();
        return Prefab(root);
    }

    static GameObject Make(string name, GameObject parent, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    static GameObject Prefab(GameObject root)
    {
        EngineHost.MakePrefab(root);
        return root;
    }
}
