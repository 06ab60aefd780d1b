/*
 * Checks what a finished run reports to analytics, achievements, the social posting screens and
 * the stats and objectives menus. It also checks that the third end screen still has its buttons
 * when no full-screen ad is shown. The first test plays one run in process and then walks through
 * the menus. The second runs the example program from a script against a temporary prefs file and
 * reads its text output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// What a run leaves with the services: analytics, leaderboards and achievements, stats, posts.
public class ServiceTests
{
    [Fact]
    public void ARunIsRecordedPostedAndShownInTheStats()
    {
        // MagnetLevel is given as 5, and the asserts then expect the magnet upgrade achievement to
        // be reported at 100.
        Run.Play("ShowTutorial", 0, "MagnetLevel", 5);
        Run.Pick("Magnet");
        // Run.Until returns whether its predicate became true, so this fails if the run never
        // reaches the end screen.
        Assert.True(Run.Until(() => Shell.Screen().StartsWith("EndScreen")));
        Player player = Game.Find("Player(Clone)").GetComponent<Player>();

        Assert.Contains("Play as Panda", FlurryAndroid.loggedEvents);
        Assert.Contains("Magnets Collected", FlurryAndroid.loggedEvents);
        Assert.Contains("Session Distance", FlurryAndroid.loggedEvents);
        Assert.Contains(FlurryAndroid.loggedEvents, e => e.StartsWith("Death by"));
        // The Playing Game timed event must have been closed by the end of the run.
        Assert.DoesNotContain("Playing Game", FlurryAndroid.openTimedEvents);
        Assert.Equal(100, Social.reportedAchievements["achievement.ObjUpgradeMagnet"]);

        SceneManager manager = GameObject.FindWithTag("SceneManager").GetComponent<SceneManager>();
        // Each posting screen gets 0.1 s to open before Post is clicked, and the text sent must
        // contain the run's score.
        manager.ShowTwitterTweet();
        EngineHost.Run(0.1f);
        Game.Click("TwitterTweetBtnPost");
        Assert.Contains(player.Score.ToString(), TwitterAndroid.posts.Last());
        Game.Click("TwitterTweetBtnBack");
        manager.ShowFacebookPost();
        EngineHost.Run(0.1f);
        Game.Click("FacebookPostBtnPost");
        Assert.Contains(player.Score.ToString(), FacebookAndroid.posts.Last());
        Game.Click("FacebookPostBtnBack");

        Game.Click("EndScreenBtnMainMenu");
        // One second lets the main menu replace the end screen before the Stats button is clicked.
        EngineHost.Run(1);
        Game.Click("MainMenuBtnStats");
        Assert.Equal("1", Run.Label("TotalRuns"));
        // Best distance is the player's distance truncated to an int, for example 321.7 shows as
        // 321.
        Assert.Equal(((int)player.Distance).ToString(), Run.Label("BestDistance"));
        Assert.Equal("1", Run.Label("Deaths"));
        Game.Click("StatsBtnBack");
        Game.Click("MainMenuBtnObjectives");
        ObjectiveListItem[] rows = Game.Find("Objectives(Clone)").GetComponentsInChildren<ObjectiveListItem>();
        // The objectives list must have one row per Unlockable on the ObjectiveManager.
        Assert.Equal(GameObject.FindWithTag("ObjectiveManager").GetComponents<Unlockable>().Length, rows.Length);
        // Exactly one row may be drawn at full alpha; its title is compared with the expected
        // label text.
        ObjectiveListItem unlocked = Assert.Single(rows, r => r.Image.GetComponent<UISprite>().color.a == 1);
        Assert.Equal("满级磁铁", unlocked.Title.GetComponent<UILabel>().text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheThirdEndScreenTriesAFullScreenAdFindsNoneAndKeepsItsButtons()
    {
        string file = Path.GetTempFileName();
        Game.SavedInt(file, "ShowTutorial", 0);
        // The script plays, then tries again twice, waiting 30 between clicks, so the end screen
        // appears three times; GAME_PREFS_FILE points the program at the seeded file.
        string output = Game.RunExample("click MainMenuBtnPlay\nwait 30\nclick EndScreenBtnTryAgain\nwait 30\nclick EndScreenBtnTryAgain\nwait 30\n", "GAME_PREFS_FILE", file);
        File.Delete(file);

        string[] screens = output.Split('\n').Where(l => l.StartsWith("EndScreen:")).ToArray();
        Assert.Equal(3, screens.Length);
        // The line after the last EndScreen: heading must list all three end-screen buttons in
        // this order.
        Assert.EndsWith("buttons: EndScreenBtnTryAgain, EndScreenBtnMainMenu, EndScreenBtnStore", output.Substring(output.LastIndexOf("EndScreen:")).Split('\n')[1]);
        Assert.DoesNotContain("display", output);
    }
}
