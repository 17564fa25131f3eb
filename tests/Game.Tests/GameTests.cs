/*
 * Checks the difficulty menu and the ship placement stage. Placement tests start from
 * TestMatch.Placement and move dock ships with TestMatch.Drag. They wait half a second for the
 * ships to settle before reading IsOnField, PositionP and the field cells. Layout turns the fleet
 * into a sorted string, so two placements can be compared regardless of list order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModeTests
{
    [Fact]
    public void DifficultyGreysTheOthersAndClassicStartsThatBot()
    {
        TestGame.Start("MainScene");
        TestGame.Run("press FastGame", "press Normal");

        // The chosen difficulty keeps a null material, while the other two buttons get one.
        var greyed = new[] { "Easy", "Normal", "Hard" }.Select(n => TestGame.Find<Image>(n).material != null);
        Assert.Equal(new[] { true, false, true }, greyed);

        TestGame.Run("press Classic");
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.Equal("Normal", MissionFactory.Current.Difficulty);
        // Reads the private players list by reflection, so renaming that field in PvEManager
        // breaks this test. Index 1 holds the bot.
        var players = (List<IPlayer>)typeof(PvEManager).GetField("players", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Level.GameManager);
        Assert.IsType<NormalBot>(players[1]);
    }
}

public class PlacementTests
{
    [Fact]
    public void DraggedShipSnapsWhenItFitsElseReturnsToTheDock()
    {
        TestMatch.Placement();
        Field field = TestMatch.PlayerField;
        Ship four = TestMatch.DockShip("FourDeck");
        Vector3 dock = four.transform.position;

        TestGame.Run(TestMatch.Drag(dock, field.PointToVector(new Point(2, 3))), "wait 0.5");
        Assert.True(four.IsOnField);
        // A horizontal four-decker dropped at (2,3) covers x 2 to 5, so cell (5,3) reports it as
        // its ship.
        Assert.Equal(new Point(2, 3), four.PositionP);
        Assert.Equal(field.PointToVector(new Point(2, 3)).x, four.transform.position.x, 2);
        Assert.Same(four, field.PointToCell(new Point(5, 3)).Ship);

        // Dragged off to the water beside the field, it leaves the field and goes back.
        TestGame.Run(TestMatch.Drag(four.transform.position, new Vector3(0, -6)), "wait 0.5");
        Assert.False(four.IsOnField);
        Assert.Empty(field.Ships);
        // Precision 1 allows a small offset from the original dock point.
        Assert.Equal(dock.x, four.transform.position.x, 1);
        Assert.Equal(dock.y, four.transform.position.y, 1);
    }

    [Fact]
    public void RotateTurnsTheNextShipDragged()
    {
        TestMatch.Placement();
        Ship three = TestMatch.DockShip("ThreeDeck");

        // After Rotate, the three-decker dropped at (5,4) lies vertically and reaches (5,2),
        // covering y 2 to 4.
        TestGame.Run("press Rotate", TestMatch.Drag(three.transform.position, TestMatch.PlayerField.PointToVector(new Point(5, 4))), "wait 0.5");

        Assert.True(three.IsOnField);
        Assert.Equal(Ship.Orientation.Vertical, three.Direction);
        Assert.Same(three, TestMatch.PlayerField.PointToCell(new Point(5, 2)).Ship);
    }

    [Fact]
    public void PlacementRefusesAShipOverTheDeckLimit()
    {
        TestMatch.Placement();
        // With a limit of 4 decks, the three-decker fits. Adding the two-decker would make 5, so
        // the second drag is refused.
        MissionFactory.Current.Limit = 4;
        Field field = TestMatch.PlayerField;
        Ship three = TestMatch.DockShip("ThreeDeck");
        Ship two = TestMatch.DockShip("TwoDeck");

        TestGame.Run(TestMatch.Drag(three.transform.position, field.PointToVector(new Point(0, 0))), "wait 0.5");
        TestGame.Run(TestMatch.Drag(two.transform.position, field.PointToVector(new Point(0, 5))), "wait 0.5");

        Assert.True(three.IsOnField);
        Assert.False(two.IsOnField);
    }

    [Fact]
    public void AutoPlacesTheFleetOnceInHalfASecondAndAgainWhenFull()
    {
        TestMatch.Placement();
        TestGame.Run("press Auto");
        Assert.All(Level.Dock.Ships, s => Assert.True(s.IsOnField));
        string placed = Layout();

        // A second press within half a second leaves the layout unchanged.
        TestGame.Run("press Auto");
        Assert.Equal(placed, Layout());

        // Once the half second has passed, another press places the full fleet of 10 in a
        // different layout.
        TestGame.Run("wait 0.5", "press Auto");
        Assert.All(Level.Dock.Ships, s => Assert.True(s.IsOnField));
        Assert.NotEqual(placed, Layout());
        Assert.Equal(10, TestMatch.PlayerField.Ships.Count);
    }

    [Fact]
    public void RemoveSendsShipsBackAndHidesPlayUntilTheFleetIsPlaced()
    {
        TestMatch.Placement();
        // After Remove, every ship returns to the dock, and Play stays hidden until the fleet is
        // placed again.
        TestGame.Run("press Auto", "press Remove", "wait 0.5");

        Assert.All(Level.Dock.Ships, s => Assert.False(s.IsOnField));
        Assert.Empty(TestMatch.PlayerField.Ships);
        Assert.False(TestGame.Active("Play"));

        // Waiting lets Auto's half-second lock pass before the fleet is placed again.
        TestGame.Run("wait 0.5", "press Auto");
        Assert.True(TestGame.Active("Play"));
    }

    [Fact]
    public void PlayCompletesTheFleetAndStartsTheMatch()
    {
        TestMatch.Placement();
        Ship four = TestMatch.DockShip("FourDeck");
        TestGame.Run(TestMatch.Drag(four.transform.position, TestMatch.PlayerField.PointToVector(new Point(0, 0))), "wait 0.5");

        // Play fills the fleet to 10 around the hand-placed four-decker, which keeps (0,0). It
        // also places 10 enemy ships and gives the player the first turn.
        TestGame.Run("press Play");

        Assert.True(InGameController.gameMode);
        Assert.False(TestGame.Active("Prepare"));
        Assert.Equal(10, TestMatch.PlayerField.Ships.Count);
        Assert.Equal(new Point(0, 0), four.PositionP);
        Assert.Equal(10, TestMatch.EnemyField.Ships.Count);
        Assert.Equal("Your turn", TestGame.Find<Text>("TurnText").text);
    }

    /// <summary>
    /// Turns each ship into its position and direction text. Sorting makes the string independent
    /// of list order.
    /// </summary>
    private static string Layout()
    {
        return string.Join(" ", TestMatch.PlayerField.Ships.Select(s => s.PositionP + s.Direction.ToString()).OrderBy(x => x));
    }
}
