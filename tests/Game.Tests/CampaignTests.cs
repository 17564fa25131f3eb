/*
 * Drives the campaign screens through TestGame commands and checks stars and progress against
 * PlayerPrefs. Each mission's stars are stored under its zero-based index as a string key, so
 * mission 1 uses "0". The state of a mission button shows in the names of its child images, which
 * Lit joins into one string. Tests seed PlayerPrefs after starting SplashScene and before loading
 * MainScene, so the seeded values are in place when the menu builds its buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CampaignTests
{
    /// <summary>
    /// Lists the names of the Image objects under a mission button in GetComponentsInChildren
    /// order, which searches the button object before its children. Skip(1) drops the first one
    /// found, so only the state images remain, e.g. "Filled BigStar" for the next open mission.
    /// </summary>
    private static string Lit(string mission)
    {
        Transform button = TestGame.Find<Button>(mission).transform;
        return string.Join(" ", button.GetComponentsInChildren<Image>().Skip(1).Select(i => i.gameObject.name));
    }

    [Fact]
    public void MissionsShowTheirSavedStarsAndOnlyPassedOrNextOpen()
    {
        TestGame.Start("SplashScene");
        PlayerPrefs.SetInt("0", 3);
        PlayerPrefs.SetInt("1", 1);
        Engine.LoadScene("MainScene");
        TestGame.Run("press Campaign");

        // With key "0" at 3 and key "1" at 1, mission 1 lights three stars and mission 2 lights
        // one. Mission 3 is the next open one, and mission 4 stays locked.
        Assert.Equal("HalfFilled LeftStarOn CenterStarOn RightStarOn", Lit("Mission1"));
        Assert.Equal("HalfFilled LeftStarOn CenterStarOff RightStarOff", Lit("Mission2"));
        Assert.Equal("Filled BigStar", Lit("Mission3"));
        Assert.Equal("NotFilled", Lit("Mission4"));

        // A locked mission ignores the press and the scene stays MainScene, while an earlier
        // passed mission still opens.
        TestGame.Run("press Mission4");
        Assert.Equal("MainScene", Engine.SceneName);
        TestGame.Run("press Mission2");
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.Equal(2, MissionFactory.Current.ID);
        Assert.True(InGameLocalisation.textSkill);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(50, false)]
    public void AWinSavesItsStarsAndLeadsToTheNextMission(int mission, bool next)
    {
        TestGame.Start("SplashScene");
        // Marks every mission before this one as passed with one star, so mission 50 is opened by
        // keys "0" to "48".
        for (int i = 0; i < mission - 1; i++)
            PlayerPrefs.SetInt(i.ToString(), 1);
        Engine.LoadScene("MainScene");
        // The commands open the mission, auto-place the fleet after half a second and start the
        // match before the enemy fleet is sunk.
        TestGame.Run("press Campaign", "press Mission" + mission, "wait 0.5", "press Auto", "press Play", "press Next", "wait 1");
        TestMatch.SinkEnemyFleet();

        // The win writes three stars under the mission's own key.
        Assert.Equal(3, PlayerPrefs.GetInt((mission - 1).ToString()));
        Assert.Equal(next, TestGame.Active("NextLevel"));
        if (!next)
            return;

        TestGame.Run("press NextLevel");
        Assert.Equal(mission + 1, MissionFactory.Current.ID);

        // A restart reads the progress back from the PlayerPrefs file.
        Engine.Reset();
        Engine.LoadScene("MainScene");
        TestGame.Run("press Campaign");
        Assert.Equal("HalfFilled LeftStarOn CenterStarOn RightStarOn", Lit("Mission1"));
        Assert.Equal("Filled BigStar", Lit("Mission2"));
    }

    [Fact]
    public void AReplayWonWithFewerStarsKeepsTheBest()
    {
        TestGame.Start("SplashScene");
        PlayerPrefs.SetInt("0", 3);
        Engine.LoadScene("MainScene");
        TestGame.Run("press Campaign", "press Mission1", "wait 0.5", "press Auto", "press Play", "press Next", "wait 1");
        // Sinks every player ship but the first by injuring it for its full length. One ship is
        // left, so the win earns one star.
        foreach (Ship ship in TestMatch.PlayerField.Ships.Skip(1))
            ship.Health.Injure(ship.BodyLength);
        TestMatch.SinkEnemyFleet();

        Assert.Equal(1, PvEManager.stars);
        // The stored three stars are kept even though this win scored fewer.
        Assert.Equal(3, PlayerPrefs.GetInt("0"));
    }
}

public class SettingsTests
{
    [Fact]
    public void TogglesFlipTheFlagsShowOverlaysAndAreRestoredAtStart()
    {
        TestGame.Start("MainScene");
        TestGame.Run("press Settings", "press Sound", "press Vibro");

        // Each toggle turns its static flag off and shows its "Off" overlay, and Sound is stored
        // as 1 for off; pressing it again stores 2 for on.
        Assert.False(SoundScript._voiceOnOff);
        Assert.False(Vibration._vibroOnOff);
        Assert.True(TestGame.Active("SoundOff") && TestGame.Active("VibroOff"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));

        TestGame.Run("press Sound");
        Assert.True(SoundScript._voiceOnOff);
        Assert.False(TestGame.Active("SoundOff"));
        Assert.Equal(2, PlayerPrefs.GetInt("Sound"));

        // The flags are set opposite to the stored values, so the checks after the reset prove
        // SplashScene reloads them within one frame: Sound 2 gives on and Vibro 1 gives off.
        SoundScript._voiceOnOff = false;
        Vibration._vibroOnOff = true;
        Engine.Reset();
        Engine.LoadScene("SplashScene");
        Engine.Frame();
        Assert.True(SoundScript._voiceOnOff);
        Assert.False(Vibration._vibroOnOff);

        // Waiting past three seconds lets the splash move on to MainScene before the settings
        // panel is used.
        TestGame.Run("wait 3.1", "press Settings", "press Quit");
        Assert.True(Engine.QuitRequested);
    }
}

public class RateTests
{
    /// <summary>
    /// Rate is expected to rise by one, and the panel shows only when the new count is 3. From 1 it
    /// becomes 2 and nothing shows; from 2 it becomes 3 and the panel shows; at 6 a stored "yes"
    /// keeps it hidden.
    /// </summary>
    [Theory]
    [InlineData(1, "", false)]
    [InlineData(2, "", true)]
    [InlineData(5, "yes", false)]
    public void EveryThirdCountAsksUnlessAlreadyRated(int counted, string rated, bool asked)
    {
        TestGame.Start("SplashScene");
        PlayerPrefs.SetInt("Rate", counted);
        PlayerPrefs.SetString("Rated", rated);
        Engine.LoadScene("MainScene");

        // Pressing FastGame twice still raises Rate by only one.
        TestGame.Run("press FastGame", "press Back", "press FastGame");

        Assert.Equal(counted + 1, PlayerPrefs.GetInt("Rate"));
        Assert.Equal(asked, TestGame.Active("RatePanel"));
    }

    [Fact]
    public void YesRemembersAndOpensTheStoreNoCloses()
    {
        TestGame.Start("SplashScene");
        PlayerPrefs.SetInt("Rate", 2);
        Engine.LoadScene("MainScene");
        // With Rate at 2 the panel comes up on the way to Campaign. RateYes stores "yes" and logs
        // exactly one store URL opening.
        TestGame.Run("press Campaign", "press RateYes");
        Assert.Equal("yes", PlayerPrefs.GetString("Rated"));
        Assert.Single(Engine.Lines, l => l.StartsWith("Application.OpenURL market://"));

        TestGame.Run("press RateNo");
        Assert.False(TestGame.Active("RatePanel"));
    }
}
