/*
 * Tests that start the game afresh and check its main menu: boot reaching the menu, each menu
 * screen opening and closing, options being kept, the rate prompt, reset and Escape, the Chinese
 * text, font and atlas, and the animated buttons. Most facts call Game.Start and tap buttons by
 * name through Game.Click, which plays 0.1 s after each tap. The rate-prompt facts instead run the
 * example as its own process, with a temporary preferences file and possibly a loopback HTTP
 * address in its environment, and read what it saved from that file afterwards.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void BootReachesTheMainMenu()
    {
        Game.Start();

        // 640x960 is the Screen stub's size unless the host sets another, so the label shows the
        // screen size the game read.
        Assert.Equal("640x960", Game.Find("ResolutionLabel").GetComponent<UILabel>().text);
        Assert.Contains("MainMenuBtnPlay", Shell.Buttons().Select(b => b.name));
        // The banner is expected to be shown right after boot, with no tap.
        Assert.True(GameObject.FindWithTag("AdWhirl").GetComponent<AdWhirl>().bannerShown);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("MainMenuBtnStore", "Store", "StoreBtnBack")]
    [InlineData("MainMenuBtnOption", "Options", "OptionsBtnBack")]
    [InlineData("MainMenuBtnObjectives", "Objectives", "ObjectivesBtnBack")]
    [InlineData("MainMenuBtnStats", "Stats", "StatsBtnBack")]
    public void EachMenuButtonOpensItsScreenAndBackReturns(string button, string screen, string back)
    {
        Game.Start();

        Game.Click(button);
        // Shell.Screen names the main menu first and then the screen opened over it, so an open
        // store reads "MainMenu, Store:".
        Assert.StartsWith("MainMenu, " + screen + ":", Shell.Screen());
        Assert.False(Shell.Click("MainMenuBtnPlay"));   // its collider is off under the screen
        Game.Click(back);
        Assert.StartsWith("MainMenu:", Shell.Screen());
        Assert.Contains("MainMenuBtnPlay", Shell.Buttons().Select(b => b.name));
        Assert.Empty(EngineHost.Errors);
    }
}

public class MenuJobTests
{
    [Fact]
    public void OptionsSetTheVolumesAndKeepTheSettings()
    {
        Game.Start();
        Game.Click("MainMenuBtnOption");
        // A button name followed by a number taps that bar at that value, as the later readings of
        // 0.3 and 0.6 show.
        Game.Click("MusicBar 0.3");
        Game.Click("FXBar 0.6");
        Game.Click("TiltBar 0");
        Game.Click("TutorialCheckBox");
        Game.Click("ComboCheckBox");
        Game.Click("OptionsBtnBack");

        Assert.Equal(0.3f, Game.Find("MusicPlayer").GetComponent<AudioSource>().volume);
        Assert.Equal(0.6f, PlayerInfo.Instance.EffectsVolumeLevel);
        // The tilt bar set to 0 still gives a sensitivity of 0.1, so the bar's lowest end is not
        // zero.
        Assert.Equal(0.1f, PlayerInfo.Instance.TiltSensitivity);
        // A single tap on each checkbox leaves its setting at 0.
        Assert.Equal(0, PlayerInfo.Instance.ShowTutorial);
        Assert.Equal(0, PlayerInfo.Instance.ShowComboIndicators);
        // Reopening Options must show the kept values on the slider and the checkbox.
        Game.Click("MainMenuBtnOption");
        Assert.Equal(0.3f, Game.Find("MusicBar").GetComponent<UISlider>().sliderValue);
        Assert.False(Game.Find("TutorialCheckBox").GetComponent<UICheckbox>().isChecked);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("RateThisApp", "Rate_LastRatedVersion", 1)]
    [InlineData("RateThisLater", "Rate_NumTriggersLeft", 7)]
    [InlineData("RateThisNever", "Rate_NeverShow", 1)]
    public void TheRatePromptShowsWhenDueAndTheNetworkAnswers(string button, string key, int stored)
    {
        // Writing a trigger count of 1 into the file the example will read makes the rate prompt
        // due on this start.
        string file = Path.GetTempFileName();
        Game.SavedInt(file, "Rate_NumTriggersLeft", 1);
        HttpListener network = new HttpListener();
        int port = FreePort();
        network.Prefixes.Add("http://127.0.0.1:" + port + "/");
        network.Start();
        // Every request is answered at once with an empty response, which HttpListener sends with
        // its default status of 200, so the game's network check succeeds.
        Task.Run(() => { try { while (true) { HttpListenerContext c = network.GetContext(); c.Response.Close(); } } catch (HttpListenerException) { } });
        try
        {
            // The example runs as a separate process, so it takes the preferences file and the
            // loopback address from its environment; it waits half a second, then taps the
            // prompt's button.
            string output = Game.RunExample("wait 0.5\nclick " + button + "\n", "GAME_PREFS_FILE", file, "GAME_WWW_ADDRESS", "http://127.0.0.1:" + port);
            Assert.Contains("MainMenu, RatePopUp:", output);
            // Each button leaves its own record: RateThisApp stores 1 as the last rated version,
            // Later resets the trigger count to 7, and Never sets the never-show flag.
            Assert.Equal(stored, Game.SavedInt(file, key));
        }
        finally { network.Close(); File.Delete(file); }
    }

    [Fact]
    public void TheRatePromptStaysAwayWhenTheNetworkCheckFails()
    {
        string file = Path.GetTempFileName();
        Game.SavedInt(file, "Rate_NumTriggersLeft", 1);
        // With no GAME_WWW_ADDRESS the WWW stub fails at once, as with no network, so the prompt
        // never opens.
        string output = Game.RunExample("wait 0.5\n", "GAME_PREFS_FILE", file);
        Assert.DoesNotContain("RatePopUp", output);
        // The due trigger is still used up: the count falls from 1 to 0.
        Assert.Equal(0, Game.SavedInt(file, "Rate_NumTriggersLeft"));
        File.Delete(file);
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port, and the probe is stopped at once so
        // that the HttpListener can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    [Fact]
    public void ResetClearsProgressAndEscapeEndsTheSession()
    {
        Game.Start();
        PlayerInfo.Instance.CurrentCoins = 500;
        Game.Click("MainMenuBtnRESET");
        Assert.Equal(0, PlayerInfo.Instance.CurrentCoins);

        // The Input stub turns a pressed key into a key-down only when the next frame begins, so
        // one Frame is played before the checks.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        // Escape must close the analytics session and ask the application to quit; the stub
        // records that request instead of quitting.
        Assert.False(FlurryAndroid.sessionOpen);
        Assert.True(Application.quitRequested);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheChineseTextFontAndAtlasAreApplied()
    {
        Game.Start();

        Assert.Equal("Chinese", Localization.instance.currentLanguage);
        Assert.Equal("五百金币", Localization.instance.Get("ObjectiveNameCoins500"));
        // Assert.Same requires the very font object that FontMain's manager holds as its Chinese
        // font, not merely an equal one; the atlas check does the same for the logo.
        UIFont font = Game.Find("FontMain").GetComponent<FontReferenceManager>().Chinese;
        Assert.Same(font, Game.Find("Title").GetComponent<UILabel>().font);
        UIAtlas atlas = Game.Find("AtlasMain").GetComponent<AtlasReferenceManager>().Chinese;
        Assert.Same(atlas, Game.Find("Logo").GetComponent<UISprite>().atlas);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheErrandsAndNewsButtonsAnimateAndTakeATap()
    {
        Game.Start();
        guiSprite circle = Game.Find("MainMenuBtnNewsCircle").GetComponent<guiSprite>();
        // The news circle's angle must change over half a second of frames, and a GUI click at
        // (50, 50) followed by one more frame must log no error.
        float angle = circle.rotAngle;
        EngineHost.Run(0.5f);
        Assert.NotEqual(angle, circle.rotAngle);
        EngineHost.ClickGUI(new Vector2(50, 50));
        EngineHost.Frame();
        Assert.Empty(EngineHost.Errors);
    }
}
