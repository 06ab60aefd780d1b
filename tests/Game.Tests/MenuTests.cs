using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void BootReachesTheMainMenu()
    {
        Game.Start();

        Assert.Equal("640x960", Game.Find("ResolutionLabel").GetComponent<UILabel>().text);
        Assert.Contains("MainMenuBtnPlay", Shell.Buttons().Select(b => b.name));
        Assert.True(GameObject.FindWithTag("AdWhirl").GetComponent<AdWhirl>().bannerShown);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("MainMenuBtnOption", "Options", "OptionsBtnBack")]
    [InlineData("MainMenuBtnObjectives", "Objectives", "ObjectivesBtnBack")]
    [InlineData("MainMenuBtnStats", "Stats", "StatsBtnBack")]
    public void EachMenuButtonOpensItsScreenAndBackReturns(string button, string screen, string back)
    {
        Game.Start();

        Game.Click(button);
        Assert.StartsWith("MainMenu, " + screen + ":", Shell.Screen());
        Assert.DoesNotContain("MainMenuBtnPlay", Shell.Buttons().Select(b => b.name));
        Game.Click(back);
        Assert.StartsWith("MainMenu:", Shell.Screen());
        Assert.Contains("MainMenuBtnPlay", Shell.Buttons().Select(b => b.name));
        Assert.Empty(EngineHost.Errors);
    }
}
