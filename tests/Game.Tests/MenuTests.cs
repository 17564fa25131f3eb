/*
 * Covers the splash screen and the main menu panels, running them under a chosen culture where the
 * language matters. PanelHolder.Current shows which panel is open after each press.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Theory]
    [InlineData("ru-RU", "RuLogo", "EngLogo")]
    [InlineData("de-DE", "EngLogo", "RuLogo")]
    public void SplashShowsTheLogoOfTheSystemLanguage(string culture, string shown, string hidden)
    {
        // Start runs inside the culture, so the splash picks its logo from it. German gets the
        // English logo.
        TestGame.InCulture(culture, () => TestGame.Start("SplashScene"));

        Assert.True(TestGame.Active(shown));
        Assert.False(TestGame.Active(hidden));
    }

    [Fact]
    public void SplashRestoresSettingsAndLoadsTheMenuAfterThreeSeconds()
    {
        // The flags are set opposite to the stored values (Sound 1, Vibro 2), so the checks prove
        // the splash reads them back.
        SoundScript._voiceOnOff = true;
        Vibration._vibroOnOff = false;
        TestGame.Start("MainScene");
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Vibro", 2);

        Engine.LoadScene("SplashScene");
        // At 2.9 seconds the splash is still up with the settings restored. Another 0.2 seconds
        // crosses three seconds, and MainScene loads.
        TestGame.Run("wait 2.9");
        Assert.Equal("SplashScene", Engine.SceneName);
        Assert.False(SoundScript._voiceOnOff);
        Assert.True(Vibration._vibroOnOff);

        TestGame.Run("wait 0.2");
        Assert.Equal("MainScene", Engine.SceneName);
    }

    [Fact]
    public void MenuButtonsOpenPanelsAndBackReturns()
    {
        TestGame.Start("MainScene");

        TestGame.Run("press FastGame");
        Assert.Equal(Panels.GameModeChoosing, PanelHolder.Current.Type);
        TestGame.Run("press Back", "press Campaign");
        Assert.Equal(Panels.MissionChoosing, PanelHolder.Current.Type);
        TestGame.Run("press Back", "press Settings");
        Assert.Equal(Panels.MenuSettings, PanelHolder.Current.Type);
        TestGame.Run("press Back");
        Assert.Equal(Panels.MainMenu, PanelHolder.Current.Type);

        TestGame.Run("press Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TypeAndWaitingPanelsLeadOn()
    {
        TestGame.Start("MainScene");

        // QPlaze is set directly. Its buttons lead to the campaign list and to the mode choice.
        PanelHolder.Set(Panels.QPlaze);
        TestGame.Run("press CampaignType");
        Assert.Equal(Panels.MissionChoosing, PanelHolder.Current.Type);
        PanelHolder.Set(Panels.QPlaze);
        TestGame.Run("press ClassicType");
        Assert.Equal(Panels.GameModeChoosing, PanelHolder.Current.Type);

        PanelHolder.Set(Panels.WaitingForOponent);
        // A different MainMenuPanel object after Cancel shows that MainScene was reloaded, not
        // just switched back.
        GameObject before = TestGame.Find<MainMenuPanel>().gameObject;
        TestGame.Run("press Cancel");
        Assert.Equal("MainScene", Engine.SceneName);
        Assert.NotSame(before, TestGame.Find<MainMenuPanel>().gameObject);
    }

    [Theory]
    [InlineData("en-US", "Fast game", "Campaign")]
    [InlineData("ru-RU", "Быстрая игра", "Кампания")]
    public void MenuLabelsAreInTheSystemLanguage(string culture, string fastGame, string campaign)
    {
        // The labels are read inside InCulture, while that culture is still in force.
        TestGame.InCulture(culture, () =>
        {
            TestGame.Start("MainScene");
            Assert.Equal(fastGame, TestGame.Find<Text>("FastGameLabel").text);
            Assert.Equal(campaign, TestGame.Find<Text>("CampaignLabel").text);
        });
    }
}
