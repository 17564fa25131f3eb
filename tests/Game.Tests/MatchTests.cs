/*
 * Plays single turns of a started match against the bot by clicking field cells through TestMatch,
 * then checks shot cells, marks, sounds and the turn handover. A cell that no longer SupportsShot
 * counts as fired at, which AnyFired uses to tell whether the bot has shot at the player's field.
 * Later tests cover star scoring on a win, the loss screen with sound and vibration off, and the
 * pause panel's buttons before and during a match.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Returns the position of the first ship with that deck count, so a click there is a hit.
    /// </summary>
    private static Point ShipCell(Field field, int length)
    {
        return field.Ships.First(s => s.BodyLength == length).PositionP;
    }

    private static Point Water(Field field)
    {
        // Scans cells row by row from (0,0) and returns the first one without a ship, which gives
        // a sure miss.
        return Point.PointsBetween(new Point(0, 0), new Point(9, 9)).First(p => !field.PointToCell(p).HasShip);
    }

    private static bool AnyFired(Field field)
    {
        return Point.PointsBetween(new Point(0, 0), new Point(9, 9)).Any(p => !field.PointToCell(p).SupportsShot);
    }

    [Fact]
    public void AHitKeepsTheTurnAndAMissHandsItToTheBot()
    {
        TestMatch.Started();
        Field enemy = TestMatch.EnemyField;
        Point hit = ShipCell(enemy, 4);
        int cannons = TestMatch.Said("AudioSource.Play Cannon(Clone)");

        TestMatch.Click(enemy, hit);
        // A hit makes the cell unshootable, leaves one wound mark and plays one more cannon sound,
        // and the bot has not fired yet.
        Assert.False(enemy.PointToCell(hit).SupportsShot);
        Assert.Equal(1, TestMatch.MarksOn(enemy, hit, MarkType.Wound));
        Assert.Equal(cannons + 1, TestMatch.Said("AudioSource.Play Cannon(Clone)"));
        Assert.False(AnyFired(TestMatch.PlayerField));

        Point miss = Water(enemy);
        // A miss hands the turn over, and the player's field already has a fired cell right after
        // the click.
        TestMatch.Click(enemy, miss);
        Assert.Equal(1, TestMatch.MarksOn(enemy, miss, MarkType.Miss));
        Assert.True(AnyFired(TestMatch.PlayerField));
    }

    [Fact]
    public void AMineOrWoundMarkReplacesEitherOnItsCell()
    {
        TestMatch.Started();
        Field enemy = TestMatch.EnemyField;
        Vector3 v = enemy.PointToCell(new Point(0, 0)).PositionV();
        v[2] = -1f;

        // A mine followed by two wounds on one cell ends with a single wound and no mine, so each
        // new mark replaces the one already there.
        Level.Marker.SetMark(MarkType.Mine, v);
        Level.Marker.SetMark(MarkType.Wound, v);
        Level.Marker.SetMark(MarkType.Wound, v);

        Assert.Equal(0, TestMatch.MarksOn(enemy, new Point(0, 0), MarkType.Mine));
        Assert.Equal(1, TestMatch.MarksOn(enemy, new Point(0, 0), MarkType.Wound));
    }

    [Fact]
    public void AHiddenCannonTurnsToItsTargetAsAShownOneDoes()
    {
        TestMatch.Started();
        Ship[] ships = TestMatch.PlayerField.Ships.Take(2).ToArray();
        Cannon[] cannons = ships.Select(s => s.GetComponentInChildren<Cannon>()).ToArray();
        // Hiding one cannon shows that RotateCannonsTo also turns an inactive cannon.
        cannons[1].gameObject.SetActive(false);

        for (int i = 0; i < 2; i++)
            ships[i].GetComponent<CannonHandler>().RotateCannonsTo(cannons[i].transform.position + new Vector3(1, 0));
        TestGame.Run("wait 1");

        Assert.All(cannons, c => Assert.Equal(270, c.transform.rotation.eulerAngles.z, 1));
    }

    [Fact]
    public void ASunkShipShowsAndItsSurroundingsAreMissed()
    {
        TestMatch.Started();
        Field enemy = TestMatch.EnemyField;
        Ship boat = enemy.Ships.First(s => s.BodyLength == 1);
        // An enemy ship stays hidden until it is sunk, and the one-decker sinks with a single
        // click.
        Assert.False(boat.gameObject.activeSelf);

        TestMatch.Click(enemy, boat.PositionP);

        Assert.True(boat.gameObject.activeSelf);
        // Every cell of the buffer area inside the map, except the boat's own, becomes unshootable
        // and carries one miss mark.
        foreach (Point p in boat.BufferArea.Where(p => !enemy.BeyondMap(p) && !p.Equals(boat.PositionP)))
        {
            Assert.False(enemy.PointToCell(p).SupportsShot);
            Assert.Equal(1, TestMatch.MarksOn(enemy, p, MarkType.Miss));
        }
    }

    [Fact]
    public void TheBotsMissShowsItsTurnAndBlocksClicksForAWhile()
    {
        TestMatch.Started();
        Field enemy = TestMatch.EnemyField;
        Field player = TestMatch.PlayerField;

        TestMatch.Click(enemy, Water(enemy));
        Assert.Equal("Computer's turn", TestGame.Find<Text>("TurnText").text);
        Assert.True(TestGame.Active("Clocks"));
        Assert.False(InGameController.permissionCollider);

        // The last shootable cell is not the first water cell just missed. A click on it during
        // the bot's turn leaves it shootable.
        Point blocked = Point.PointsBetween(new Point(0, 0), new Point(9, 9)).Last(p => enemy.PointToCell(p).SupportsShot);
        TestMatch.Click(enemy, blocked);
        Assert.True(enemy.PointToCell(blocked).SupportsShot);

        // After 1.5 seconds the turn comes back, the clocks hide and clicks are allowed again. The
        // bot's miss shows on the player's field.
        TestGame.Run("wait 1.5");
        Assert.Equal("Your turn", TestGame.Find<Text>("TurnText").text);
        Assert.False(TestGame.Active("Clocks"));
        Assert.True(InGameController.permissionCollider);
        Assert.Contains(Point.PointsBetween(new Point(0, 0), new Point(9, 9)), p => TestMatch.MarksOn(player, p, MarkType.Miss) == 1);
    }

    [Theory]
    [InlineData(4, 3)]
    [InlineData(5, 2)]
    [InlineData(8, 1)]
    public void AWinScoresStarsByTheShipsLeft(int sunk, int stars)
    {
        TestMatch.Started();
        // Of the player's 10 ships, 6 left scores 3 stars, 5 left scores 2 and 2 left scores 1.
        foreach (Ship ship in TestMatch.PlayerField.Ships.Take(sunk))
            ship.Health.Injure(ship.BodyLength);

        TestMatch.SinkEnemyFleet();

        Assert.Equal(Panels.GameOver, PanelHolder.Current.Type);
        Assert.Equal("player", PvEManager._winner);
        Assert.Equal(stars, PvEManager.stars);
        // The number of active Star1 to Star3 objects must equal the stars scored.
        Assert.Equal(stars, Enumerable.Range(1, 3).Count(i => TestGame.Active("Star" + i)));
        Assert.True(TestGame.Active("WinBanner"));
        Assert.Equal(1, TestMatch.Said("AudioSource.Play WinSound"));
        Assert.Equal(1, TestMatch.Said("Handheld.Vibrate"));
        Assert.False(TestGame.Active("NextLevel"));
    }

    [Fact]
    public void ALossShowsDefeatAndWithSoundAndVibrationOffNothingSoundsOrShakes()
    {
        TestMatch.Started();
        SoundScript._voiceOnOff = false;
        Vibration._vibroOnOff = false;
        // A hit on an enemy ship comes before the loss. With both flags off, no sound or vibration
        // line may be logged.
        TestMatch.Click(TestMatch.EnemyField, TestMatch.EnemyField.Ships[0].PositionP);
        TestMatch.Lose();

        Assert.Equal(Panels.GameOver, PanelHolder.Current.Type);
        Assert.Equal("bot", PvEManager._winner);
        Assert.True(TestGame.Active("LoseBanner"));
        Assert.Equal(0, Enumerable.Range(1, 3).Count(i => TestGame.Active("Star" + i)));
        // The three counts are never negative, so a sum of 0 means none of them occurred.
        Assert.Equal(0, TestMatch.Said("AudioSource.Play LoseSound") + TestMatch.Said("Handheld.Vibrate") + TestMatch.Said("AudioSource.Play HitSound"));
    }

    [Theory]
    [InlineData("Restart", "GameScene")]
    [InlineData("Exit", "MainScene")]
    public void GameOverButtonsReloadTheScenes(string button, string scene)
    {
        TestMatch.Started();
        TestMatch.Lose();
        Field before = TestMatch.EnemyField;

        TestGame.Run("press " + button);

        Assert.Equal(scene, Engine.SceneName);
        // The old field is gone from TestMatch.Fields, so the scene was rebuilt rather than kept.
        Assert.DoesNotContain(before, TestMatch.Fields());
    }
}

public class PauseTests
{
    [Fact]
    public void PauseBeforeTheMatchReturnsToPlacement()
    {
        TestMatch.Placement();
        // Counts the earlier hide calls first, because the mission start may already have logged
        // some.
        int hidden = TestMatch.Said("Appodeal.hide(16)");

        TestGame.Run("press Pause");
        Assert.Equal(Panels.Pause, PanelHolder.Current.Type);
        // While paused, clicks on the fields are blocked; Continue restores them.
        Assert.False(InGameController.permissionCollider);
        Assert.Equal(hidden + 1, TestMatch.Said("Appodeal.hide(16)"));

        TestGame.Run("press Continue");
        Assert.Equal(Panels.Prepare, PanelHolder.Current.Type);
        Assert.True(InGameController.permissionCollider);
    }

    [Fact]
    public void EscapeInTheMatchPausesAndContinueReturnsToTheBoard()
    {
        TestMatch.Started();

        TestGame.Run("key Escape");
        Assert.True(TestGame.Active("PausePanel"));
        Assert.False(InGameController.permissionCollider);

        TestGame.Run("press Continue");
        Assert.False(TestGame.Active("PausePanel"));
        Assert.False(TestGame.Active("Prepare"));
        Assert.True(InGameController.permissionCollider);
    }

    [Fact]
    public void PauseRestartsOrExitsToTheMenu()
    {
        TestMatch.Started();
        Field before = TestMatch.PlayerField;

        // Restart from the pause menu goes back to placement on a fresh field.
        TestGame.Run("press Pause", "press Restart");
        Assert.Equal(Panels.Prepare, PanelHolder.Current.Type);
        Assert.DoesNotContain(before, TestMatch.Fields());

        TestGame.Run("press Pause", "press Exit");
        Assert.Equal("MainScene", Engine.SceneName);
    }
}
