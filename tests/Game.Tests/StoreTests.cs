/*
 * Drives the store from the main menu by clicking named buttons and checks prices, levels, stock,
 * confirmation and pop-up windows, and the puzzle-piece unlock screen. It also covers the puzzle
 * view, coin purchases, billing callbacks, saved volumes and leaderboard posts. Rows are found
 * through the catalogue item that each row component holds, then clicked by the row's GameObject
 * name. Tests that need saved data use a temporary prefs file. In process they point
 * GAME_PREFS_FILE at it through the environment and clear it in finally; otherwise they pass it to
 * Game.RunExample.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// J18-J21 through the example's scene: the main menu's Store button, the store's rows and the screens they open.
public class StoreTests
{
    [Fact]
    public void EveryCatalogueItemConfirmedThroughItsRowTakesItsCostAndStoresIt()
    {
        OpenStore(0);

        foreach (StorePowerUp item in StoreInfo.Instance.PowerUps)
        {
            // Coins for every level, then each upgrade in turn up to the max level
            PlayerInfo.Instance.CurrentCoins = item.Cost.Sum();
            // Cost holds one price per level, so this loop buys from level 1 up to Cost.Length and
            // checks the PlayerInfo level after each purchase.
            for (int level = 1; level <= item.Cost.Length; level++)
            {
                BuyThroughConfirmation(item.Name);
                Assert.Equal(level, PowerUpLevel(item.Name));
            }
            // Zero coins left shows that each upgrade took exactly its Cost entry, with nothing
            // extra charged.
            Assert.Equal(0, PlayerInfo.Instance.CurrentCoins);
            // item.Level is the catalogue's own level and must read 5 after the last upgrade.
            Assert.Equal(5, item.Level);
        }

        foreach (StoreSingleUse item in StoreInfo.Instance.SingleUses)
        {
            // Exactly the price is given, so the purchase must leave 0 coins; for Puzzle Piece the
            // stock is the total count of owned pieces.
            PlayerInfo.Instance.CurrentCoins = item.Cost;
            int stock = Stock(item.Name);
            BuyThroughConfirmation(item.Name);
            Assert.Equal(0, PlayerInfo.Instance.CurrentCoins);
            Assert.Equal(stock + 1, Stock(item.Name));
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheStoreListsLevelsStockPricesAndCoinsAndBackReturnsToTheMenu()
    {
        Game.Start();
        // State is set before the store opens so that its rows are built from these values.
        PlayerInfo.Instance.CurrentCoins = 1234;
        PlayerInfo.Instance.MagnetLevel = 2;
        PlayerInfo.Instance.Revive = 3;
        PlayerInfo.Instance.UnlockPuzzlePiece("TurtlePuzzle1");
        PlayerInfo.Instance.UnlockPuzzlePiece("TurtlePuzzle5");
        Game.Click("MainMenuBtnStore");

        Assert.StartsWith("MainMenu, Store:", Shell.Screen());
        Assert.Equal("1234", Game.Find("TotalCoins").GetComponent<UILabel>().text);
        // The three divider labels must appear in this order.
        Assert.Equal(new[] { "强化道具", "道具", "角色" }, Rows<StoreDivider>().Select(d => Text(d, "Label")));
        // Counts the tappable rows, which are the buttons whose parent is StoreGrid.
        Assert.Equal(18, Shell.Buttons().Count(b => b.transform.parent.name == "StoreGrid"));
        GameObject magnet = Row("Magnet");
        Assert.Equal("磁铁", Text(magnet, "Name"));
        // With MagnetLevel at 2 the row shows 4000 as its price and the level sprite ending in
        // _02.
        Assert.Equal("4000", Text(magnet, "Cost"));
        Assert.Equal("gui_storeLvlUp_02", magnet.GetComponentsInChildren<UISprite>().Single(s => s.name == "Level").spriteName);
        Assert.Equal("3", Text(Row("Revive"), "Amount"));
        // The two turtle pieces unlocked above show as 2/9 on this row.
        Assert.Equal("2/9", Text(Row("Tiziano"), "PuzzlePieces"));
        Assert.Equal("25000", Text(Row("Tiziano"), "Cost"));

        Game.Click("StoreBtnBack");
        Assert.StartsWith("MainMenu:", Shell.Screen());
        Assert.Contains("MainMenuBtnStore", Shell.Buttons().Select(b => b.name));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnUpgradeAsksFirstIsShownAtOnceAndKeptAfterARestart()
    {
        string file = Path.GetTempFileName();
        // The in-process game reads its prefs file from this variable, so the save and the restart
        // below both use the temporary file.
        Environment.SetEnvironmentVariable("GAME_PREFS_FILE", file);
        try
        {
            OpenStore(1500);
            Game.Click(Row("Turbo").name);
            // Choosing No must leave both coins and level untouched.
            Game.Click("ConfirmationBtnNo");
            Assert.Equal(1500, PlayerInfo.Instance.CurrentCoins);
            Assert.Equal(0, PlayerInfo.Instance.BoostLevel);

            Game.Click(Row("Turbo").name);
            Assert.Equal("确定要升级加速吗？", Game.Find("Message").GetComponent<UILabel>().text);
            // Yes takes the first level's price: 1500 coins minus 1000 leaves 500, and the row's
            // next price becomes 2000.
            Game.Click("ConfirmationBtnYes");
            Assert.Equal("2000", Text(Row("Turbo"), "Cost"));
            Assert.Equal("500", Game.Find("TotalCoins").GetComponent<UILabel>().text);

            // Too few coins for the next level: the pop-up says so, OK closes it, nothing changes
            Game.Click(Row("Turbo").name);
            Assert.Equal("金币不足，需要更多金币！", Game.Find("Message").GetComponent<UILabel>().text);
            Game.Click("PopUpButton");
            // Once the pop-up closes, the Turbo row must be a button again.
            Assert.Contains(Row("Turbo").name, Shell.Buttons().Select(b => b.name));
            Assert.Equal(500, PlayerInfo.Instance.CurrentCoins);
            Assert.Empty(EngineHost.Errors);

            // A new start of the game reads the level back
            EngineHost.Reset();
            // Reload rereads the file and Scene.Load with Boot rebuilds the menus, so the 2000
            // price and level 1 can come only from what was saved.
            PlayerPrefs.Reload();
            Scene.Load();
            new Shell(TextWriter.Null).Boot();
            Game.Click("MainMenuBtnStore");
            Assert.Equal("2000", Text(Row("Turbo"), "Cost"));
            Assert.Equal(1, PlayerInfo.Instance.BoostLevel);
            Assert.Empty(EngineHost.Errors);
        }
        finally { Environment.SetEnvironmentVariable("GAME_PREFS_FILE", null); PlayerPrefs.Reload(); File.Delete(file); }
    }

    [Fact]
    public void APuzzlePieceShowsTheUnlockScreenWithTheNinjaPieceDrawn()
    {
        OpenStore(1000);
        // Only Ninja pieces can be drawn
        PuzzlePieces pieces = GameObject.FindWithTag("SceneManager").GetComponent<PuzzlePieces>();
        // All three weight fields are set to one shared array of nine zeros; the asserts then
        // expect a Ninja piece.
        pieces.turtlePieceWeights = pieces.raidenPieceWeights = pieces.redneckPieceWeights = new float[9];

        // false leaves the unlock screen open so that it can be inspected.
        BuyThroughConfirmation("Puzzle Piece", false);
        NewMysteryUnlock unlock = Rows<NewMysteryUnlock>().Single().GetComponent<NewMysteryUnlock>();
        Assert.Equal("Tsuyoshi", unlock.CharacterName.GetComponent<UILabel>().text);
        // Exactly one piece image is white, and that image is the piece that was drawn.
        UISprite drawn = unlock.PuzzleImages.Select(p => p.GetComponent<UISprite>()).Single(p => p.color == Color.white);
        Assert.StartsWith("gui_pzzl_nin_0", drawn.spriteName);
        Assert.Equal(1, Pieces("NinjaPuzzle"));

        ClickOn<NewMysteryUnlockBtnOK>();
        // After OK the unlock screen is gone and the store's Back button is tappable again.
        Assert.Empty(Rows<NewMysteryUnlock>());
        Assert.Contains("StoreBtnBack", Shell.Buttons().Select(b => b.name));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDrawnPieceIsKeptWhenTheProgramEnds()
    {
        string file = Path.GetTempFileName();
        Game.SavedInt(file, "CurrentCoins", 1000);
        // The script opens the store, clicks the control named j, confirms, and waits one second
        // so the unlock screen can appear before the program ends.
        string output = Game.RunExample("click MainMenuBtnStore\nclick j\nclick ConfirmationBtnYes\nwait 1\n", "GAME_PREFS_FILE", file);
        Assert.Contains("NewMysteryUnlock", output);
        Assert.Equal(0, Game.SavedInt(file, "CurrentCoins"));
        // Exactly one saved line mentions Puzzle and holds the value 1, which is the drawn piece.
        Assert.Single(File.ReadAllLines(file), l => l.Contains("Puzzle") && l.EndsWith("\t1"));
        Assert.DoesNotContain("Exception:", output);
        File.Delete(file);
    }

    [Fact]
    public void ACharacterIsBoughtInItsPuzzleViewOrSelectedWhenWhole()
    {
        OpenStore(30000);
        PlayerInfo.Instance.UnlockPuzzlePiece("NinjaPuzzle3");
        // With only piece 3 owned the character is not whole, so its row opens the puzzle view
        // instead of selecting it.
        Game.Click(Row("Tsuyoshi").name);
        Assert.StartsWith("MainMenu, PuzzleView:", Shell.Screen());
        Assert.Equal(Color.white, Game.Find("Piece3").GetComponent<UISprite>().color);
        // Pieces not owned are dimmed to alpha 0.3.
        Assert.Equal(0.3f, Game.Find("Piece4").GetComponent<UISprite>().color.a);
        Assert.Equal("购买", Game.Find("PuzzleViewBtnConfirm").GetComponentInChildren<UILabel>().text);

        Game.Click("PuzzleViewBtnConfirm");
        Game.Click("ConfirmationBtnYes");
        // 30000 minus 25000 (the price listed on the row) leaves 5000, and the purchase fills all
        // nine pieces and selects the character.
        Assert.Equal(5000, PlayerInfo.Instance.CurrentCoins);
        Assert.Equal(9, Pieces("NinjaPuzzle"));
        Assert.Equal((int)CharacterEnum.CHAR_NINJA, PlayerInfo.Instance.PlayerCharacter);
        Assert.StartsWith("MainMenu, Store:", Shell.Screen());
        Assert.Equal("9/9", Text(Row("Tsuyoshi"), "PuzzlePieces"));
        Assert.True(Row("Tsuyoshi").GetComponentsInChildren<UILabel>().Single(l => l.name == "Selected").enabled);

        // A whole character is selected from its row at once, and the next run uses it
        Game.Click(Row("Mr. Pong").name);
        Assert.Equal((int)CharacterEnum.CHAR_PANDA, PlayerInfo.Instance.PlayerCharacter);
        Game.Click(Row("Tsuyoshi").name);
        Assert.Equal((int)CharacterEnum.CHAR_NINJA, PlayerInfo.Instance.PlayerCharacter);
        Game.Click("StoreBtnBack");
        Game.Click("MainMenuBtnPlay");
        SceneManager manager = GameObject.FindWithTag("SceneManager").GetComponent<SceneManager>();
        // The next run's character object must be a clone of the SceneManager's CharacterNinja
        // prefab.
        Assert.Equal(manager.CharacterNinja.name + "(Clone)", GameObject.FindWithTag("World").GetComponent<GameWorld>().characterObj.name);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AWindowClosedOverThePuzzleViewLeavesOnlyTheOwnedPiecesLit()
    {
        OpenStore(100);
        PlayerInfo.Instance.UnlockPuzzlePiece("NinjaPuzzle2");
        Game.Click(Row("Tsuyoshi").name);
        Game.Click("PuzzleViewBtnConfirm");
        // 100 coins cannot pay for the character, so the pop-up opens and is closed here.
        Game.Click("PopUpButton");   // not enough coins
        Assert.Contains("PuzzleViewBtnConfirm", Shell.Buttons().Select(b => b.name));
        float[] owned = { 0.3f, 1, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };
        // After the pop-up closes only the owned piece 2 stays at full alpha, and the other eight
        // return to 0.3.
        Assert.Equal(owned, Enumerable.Range(1, 9).Select(i => Game.Find("Piece" + i).GetComponent<UISprite>().color.a));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BuyingCoinsEndsUnpaidThenTheButtonsComeBack()
    {
        OpenStore(100);
        Game.Click(Row("Wild Bill").name);
        Game.Click("PuzzleViewBtnMoreCoins");
        Assert.Contains("BuyCoins", Shell.Screen());

        Game.Click("Purchase5000Coins");
        // A failed purchase shows the failure text and removes every button until the 2 s below
        // have passed.
        Assert.Equal("失败", Game.Find("BackLabel").GetComponent<UILabel>().text);
        Assert.Empty(Shell.Buttons());
        EngineHost.Run(2f);
        Assert.Equal("返回", Game.Find("BackLabel").GetComponent<UILabel>().text);
        Assert.Contains("PurchaseAdBlocker", Shell.Buttons().Select(b => b.name));
        // The failed purchase must not have credited any coins.
        Assert.Equal(100, PlayerInfo.Instance.CurrentCoins);

        Game.Click("BuyCoinsBtnBack");
        Assert.StartsWith("MainMenu, PuzzleView:", Shell.Screen());
        // Back from the coin screen returns to the puzzle view with its Confirm button active.
        Assert.Contains("PuzzleViewBtnConfirm", Shell.Buttons().Select(b => b.name));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void APurchaseTheStoreReportsCreditsCoinsOrBlocksAdsAndIsSaved()
    {
        string file = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("GAME_PREFS_FILE", file);
        try
        {
            OpenStore(100);
            // Billing callbacks are raised directly, without any clicks; the saved coins below
            // show that coins_500 credited 10000 to the 100 already held, giving 10100.
            IABAndroidManager.RaisePurchaseSucceeded("coins_500");
            IABAndroidManager.RaisePurchaseSucceeded("ad_blocker");
            // The ad_blocker purchase hides the banner at once.
            Assert.False(GameObject.FindWithTag("AdWhirl").GetComponent<AdWhirl>().bannerShown);

            Game.Click(Row("Wild Bill").name);
            Game.Click("PuzzleViewBtnMoreCoins");
            // Once ads are blocked, the ad blocker entry is no longer a button but still shows its
            // label text.
            Assert.DoesNotContain("PurchaseAdBlocker", Shell.Buttons().Select(b => b.name));
            Assert.Equal("广告已去除", Game.Find("PurchaseAdBlocker").GetComponentInChildren<UILabel>().text);
            Assert.Empty(EngineHost.Errors);
        }
        finally { Environment.SetEnvironmentVariable("GAME_PREFS_FILE", null); }
        // Read after the variable is cleared, straight from the file, so this checks what was
        // actually written.
        Assert.Equal(10100, Game.SavedInt(file, "CurrentCoins"));
        Assert.Equal(1, Game.SavedInt(file, "AdsLocked"));
        File.Delete(file);
    }

    [Fact]
    public void PurchasesAreRestoredAtStartAndARefundUnblocksAds()
    {
        // The counter persists across tests, so the assert compares with the value before this
        // start.
        int restores = IABAndroid.restoreRequests;
        Game.Start();
        // Start asks for exactly one restore and does not leave the billing service running.
        Assert.Equal(restores + 1, IABAndroid.restoreRequests);
        Assert.False(IABAndroid.billingServiceRunning);

        PlayerInfo.Instance.AdsLocked = 1;
        // A refund of ad_blocker turns AdsLocked back to 0.
        IABAndroidManager.RaisePurchaseRefunded("ad_blocker");
        Assert.Equal(0, PlayerInfo.Instance.AdsLocked);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AudioManagerAppliesTheSavedVolumesAtStart()
    {
        EngineHost.Reset();
        // Volumes are saved into emptied prefs before the scene loads, and one frame lets the
        // audio manager apply them at start.
        PlayerPrefs.DeleteAll();
        PlayerInfo.Instance.MusicVolumeLevel = 0.2f;
        PlayerInfo.Instance.EffectsVolumeLevel = 0.7f;
        Scene.Load();
        EngineHost.Frame();

        Assert.Equal(0.2f, Game.Find("MusicPlayer").GetComponent<AudioSource>().volume);
        AudioSource[] effects = Game.Find("EffectPlayer").GetComponents<AudioSource>();
        // Without NotEmpty, Assert.All would pass on an empty array.
        Assert.NotEmpty(effects);
        Assert.All(effects, source => Assert.Equal(0.7f, source.volume));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PlayerDeadPostsTheRunsDistanceCoinsAndScore()
    {
        Game.Start();
        SocialInterface social = GameObject.FindWithTag("SocialInterface").GetComponent<SocialInterface>();
        // Boards of this test's own, as the platform keeps scores for the whole process
        string run = Guid.NewGuid().ToString();
        social.distanceLeaderboardId = "distance " + run;
        social.coinsLeaderboardId = "coins " + run;
        social.scoreLeaderboardId = "score " + run;
        Player player = new GameObject("Player").AddComponent<Player>();
        // One frame lets the new Player start before it is reset and killed.
        EngineHost.Frame();

        player.Reset(new GameObject("Character"));
        player.Distance = 321.7f;
        player.Coins = 42;
        player.Score = 9000;
        player.SendMessage("Dead");

        // The distance 321.7 is posted as 321, truncated to a whole number.
        Assert.Equal(321, LoadedScore(social.distanceLeaderboardId));
        Assert.Equal(42, LoadedScore(social.coinsLeaderboardId));
        Assert.Equal(9000, LoadedScore(social.scoreLeaderboardId));
        Assert.Empty(EngineHost.Errors);
    }

    // A new start with these coins, and the store opened from the main menu
    static void OpenStore(int coins)
    {
        Game.Start();
        PlayerInfo.Instance.CurrentCoins = coins;
        Game.Click("MainMenuBtnStore");
    }

    // A tap on the item's row, Yes on the confirmation it opens, and OK on the puzzle-piece unlock screen
    static void BuyThroughConfirmation(string item, bool closeUnlock = true)
    {
        // Rows are clicked by their GameObject name, which the Row lookup supplies.
        Game.Click(Row(item).name);
        Game.Click("ConfirmationBtnYes");
        if (item != "Puzzle Piece") return;
        // Only a Puzzle Piece purchase opens the unlock screen, which needs 2 s to appear before
        // its OK button can be found.
        EngineHost.Run(2f);
        if (closeUnlock) ClickOn<NewMysteryUnlockBtnOK>();
    }

    static void ClickOn<T>() where T : Component
    {
        // Single throws unless exactly one active button carries a T component.
        Game.Click(Shell.Buttons().Single(b => b.GetComponent<T>() != null).name);
    }

    static IEnumerable<GameObject> Rows<T>() where T : Component
    {
        return EngineHost.SceneObjects().Where(g => g.GetComponent<T>() != null);
    }

    // The store's row (named by its place in the grid) that lists the item
    static GameObject Row(string item)
    {
        // The item name must match exactly one row among the power-up, single-use and character
        // rows, or Single throws.
        return Rows<StorePowerUpItem>().Where(g => g.GetComponent<StorePowerUpItem>().item.Name == item)
            .Concat(Rows<StoreSingleUseItem>().Where(g => g.GetComponent<StoreSingleUseItem>().item.Name == item))
            .Concat(Rows<StoreCharacterItem>().Where(g => g.GetComponent<StoreCharacterItem>().item.Name == item)).Single();
    }

    static string Text(GameObject row, string label)
    {
        // Single throws if the row has no label by that name, or more than one.
        return row.GetComponentsInChildren<UILabel>().Single(l => l.name == label).text;
    }

    static int PowerUpLevel(string name)
    {
        // Maps catalogue names to PlayerInfo levels; a name not listed throws
        // KeyNotFoundException.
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
        // Puzzle Piece stock is the total number of pieces owned across all five puzzles.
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
        return puzzles.Sum(Pieces);
    }

    static int Pieces(string puzzle)
    {
        // A piece counts as owned when its saved value for puzzle name plus index 1 to 9 is
        // non-zero.
        return Enumerable.Range(1, 9).Count(i => PlayerInfo.Instance.GetPuzzlePiece(puzzle + i) != 0);
    }

    static long LoadedScore(string board)
    {
        // -1 stays only if LoadScores never calls back, and Single throws unless the board has
        // exactly one entry for the local user.
        long value = -1;
        Social.LoadScores(board, scores => value = scores.Single(s => s.userID == Social.localUser.id).value);
        return value;
    }
}
