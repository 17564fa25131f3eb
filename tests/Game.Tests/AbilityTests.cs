/*
 * Plays Advanced matches through simulated clicks and then reads the enemy field to see which
 * cells were fired and which marks they carry. StartAdvanced clears the skills panel first,
 * because clicks before that are not acted on. Cast or Clicked then selects the player's ship that
 * holds a given ability, and a click on the enemy field aims it. Fired and AssertMarked check the
 * field after the bot's reply. All state lives in TestMatch and TestGame, so each test starts its
 * own match before it reads anything.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Abilities through the player's clicks in an Advanced game, and through a bot's turn.
/// </summary>
public class AbilityTests
{
    /// <summary>
    /// Read from TestMatch on every use, so it always gives the field of the match the test last
    /// started, never one held over from another test.
    /// </summary>
    private static Field Enemy { get { return TestMatch.EnemyField; } }

    /// <summary>
    /// Both steps are needed: the skills-panel test below shows that a click is ignored until Next
    /// is pressed and a further second has passed.
    /// </summary>
    private static void StartAdvanced()
    {
        TestMatch.Started(mode: "Advanced");
        TestGame.Run("press Next", "wait 1");
    }

    /// <summary>
    /// First throws when no ship holds a T. A cast leaves the caster's Ability null, so after
    /// casting T, look the ship up before the cast and not after it.
    /// </summary>
    private static Ship Caster<T>()
    {
        return TestMatch.PlayerField.Ships.First(s => s.AbilityHandler.Ability is T);
    }

    /// <summary>Clicks the own ship holding T, then the target; waits out the bot's turn.</summary>
    private static Ship Cast<T>(Point target)
    {
        Ship caster = Caster<T>();
        TestMatch.Click(TestMatch.PlayerField, caster.PositionP);
        TestMatch.Click(Enemy, target, 1.6f);
        return caster;
    }

    /// <summary>
    /// A cell counts as fired once it no longer supports a shot. The list follows PointsBetween
    /// order over all 100 cells, and the order-sensitive Assert.Equal checks below depend on that
    /// order.
    /// </summary>
    private static List<Point> Fired()
    {
        return Point.PointsBetween(new Point(0, 0), new Point(9, 9)).Where(p => !Enemy.PointToCell(p).SupportsShot).ToList();
    }

    /// <summary>
    /// Exactly one mark is required, so a cell fired twice fails here as well as one never marked.
    /// </summary>
    private static void AssertMarked(IEnumerable<Point> cells)
    {
        foreach (Point p in cells)
            Assert.Equal(1, TestMatch.MarksOn(Enemy, p, Enemy.IsHitShip(p) ? MarkType.Wound : MarkType.Miss));
    }

    /// <summary>
    /// Neither of the two earlier clicks at (0, 0) may leave a shot queued. Assert.Single after the
    /// third click proves that only that click fired.
    /// </summary>
    [Fact]
    public void SkillsPanelHoldsClicksUntilNextAndASecond()
    {
        TestMatch.Started(mode: "Advanced");
        Assert.True(TestGame.Active("AboutSkills"));
        TestMatch.Click(Enemy, new Point(0, 0));
        TestGame.Run("press Next");
        TestMatch.Click(Enemy, new Point(0, 0));
        Assert.Empty(Fired());

        TestGame.Run("wait 1");
        TestMatch.Click(Enemy, new Point(0, 0));
        Assert.Single(Fired());
    }

    /// <summary>
    /// The target is the square's corner and PointsBetween takes both corners: (2, 3) to (5, 6) is
    /// 4 by 4, which is 16 cells. Contains lets other fired cells pass.
    /// </summary>
    [Fact]
    public void AoE4x4FiresTheSquareFromTheTarget()
    {
        StartAdvanced();
        Ship caster = Cast<AoE4x4Ability>(new Point(2, 3));

        List<Point> square = Point.PointsBetween(new Point(2, 3), new Point(5, 6)).ToList();
        Assert.All(square, p => Assert.Contains(p, Fired()));
        AssertMarked(square);
        // The ability is used up by the cast.
        Assert.Null(caster.AbilityHandler.Ability);
    }

    /// <summary>
    /// Clicking the far end of the first ship's row, x = 9, makes the torpedo run from x = 0. If
    /// the first ship cell in that row is at x = 3, the run is (0..3, y): four cells. These must be
    /// the only cells fired on the whole field, in that order.
    /// </summary>
    [Fact]
    public void TorpedoRunsAlongTheRowToTheFirstShip()
    {
        StartAdvanced();
        Point ship = Enemy.Ships.First().PositionP;
        Assert.Equal("Torpedo", Clicked<TorpedoAbility>());
        TestMatch.Click(Enemy, new Point(9, ship.Y), 1.6f);

        int first = Enumerable.Range(0, 10).First(x => Enemy.IsHitShip(new Point(x, ship.Y)));
        List<Point> run = Enumerable.Range(0, first + 1).Select(x => new Point(x, ship.Y)).ToList();
        Assert.Equal(run, Fired());
        AssertMarked(run);
    }

    /// <summary>
    /// The target is a cell of the four-deck ship, so the 3x3 block round it, clipped to the map,
    /// holds at least one ship cell. Expected is the block's prefix up to and including its first
    /// ship cell. If that cell is fifth in order, exactly five cells fire.
    /// </summary>
    [Fact]
    public void MinesFireRoundTheTargetToTheFirstShip()
    {
        StartAdvanced();
        Point target = Enemy.Ships.First(s => s.BodyLength == 4).PositionP;
        Cast<MinesAbility>(target);

        List<Point> around = Point.PointsBetween(target.Add(-1, -1), target.Add(1, 1)).Where(p => !Enemy.BeyondMap(p)).ToList();
        List<Point> expected = around.Take(around.FindIndex(p => Enemy.IsHitShip(p)) + 1).ToList();
        Assert.Equal(expected, Fired().Where(p => around.Contains(p)));
        AssertMarked(expected);
    }

    /// <summary>
    /// The target is one cell right of the four-deck ship's position. Every cell of the clipped 3x3
    /// block must carry one sonar mark if a ship lies there and none otherwise, while nothing is
    /// fired.
    /// </summary>
    [Fact]
    public void SonarMarksTheShipCellsAroundTheTargetAndFiresNothing()
    {
        StartAdvanced();
        Point target = Enemy.Ships.First(s => s.BodyLength == 4).PositionP.Add(1, 0);
        Cast<SonarAbility>(target);

        Assert.Empty(Fired());
        foreach (Point p in Point.PointsBetween(target.Add(-1, -1), target.Add(1, 1)).Where(p => !Enemy.BeyondMap(p)))
            Assert.Equal(Enemy.IsHitShip(p) ? 1 : 0, TestMatch.MarksOn(Enemy, p, MarkType.Sonar));
    }

    /// <summary>
    /// Here the target is the centre: (4, 4) gives the 5x5 square (2, 2) to (6, 6). At first it is
    /// only warned, and after one more player click the square is fired and every warning is gone.
    /// </summary>
    [Fact]
    public void AoE5x5WarnsThenStrikesAtTheOwnersSecondTurnAfter()
    {
        StartAdvanced();
        Point target = new Point(4, 4);
        Cast<AoE5x5AsyncAbility>(target);
        List<Point> square = Point.PointsBetween(new Point(2, 2), new Point(6, 6)).ToList();
        Assert.Empty(Fired());
        Assert.All(square, p => Assert.Equal(1, TestMatch.MarksOn(Enemy, p, MarkType.Warning)));

        TestMatch.Click(Enemy, new Point(0, 9), 1.6f);

        Assert.All(square, p => Assert.Contains(p, Fired()));
        Assert.All(square, p => Assert.Equal(0, TestMatch.MarksOn(Enemy, p, MarkType.Warning)));
    }

    /// <summary>
    /// Sinking the caster before the strike keeps the centre unfired even after two more turns, and
    /// it also clears the warning.
    /// </summary>
    [Fact]
    public void AoE5x5FailsWhenItsShipSinksFirst()
    {
        StartAdvanced();
        Ship caster = Cast<AoE5x5AsyncAbility>(new Point(4, 4));
        caster.Health.Injure(caster.BodyLength);

        TestMatch.Click(Enemy, new Point(0, 9), 1.6f);
        TestMatch.Click(Enemy, new Point(9, 0), 1.6f);

        Assert.DoesNotContain(new Point(4, 4), Fired());
        Assert.Equal(0, TestMatch.MarksOn(Enemy, new Point(4, 4), MarkType.Warning));
    }

    /// <summary>
    /// Two clicks on the same ship cancel the selection, so the next click is one plain shot and
    /// the salvo keeps its ability.
    /// </summary>
    [Fact]
    public void ClickingTheShipAgainCancelsAndAnotherShipReplacesTheCast()
    {
        StartAdvanced();
        Ship salvo = Caster<AoE4x4Ability>();
        TestMatch.Click(TestMatch.PlayerField, salvo.PositionP);
        TestMatch.Click(TestMatch.PlayerField, salvo.PositionP);
        TestMatch.Click(Enemy, new Point(0, 0), 1.6f);
        Assert.Single(Fired());
        Assert.NotNull(salvo.AbilityHandler.Ability);

        // Taken before the cast, because once the sonar is used Caster<SonarAbility> would no
        // longer find this ship.
        Ship sonar = Caster<SonarAbility>();
        Assert.Equal("Salvo 4x4", Clicked<AoE4x4Ability>());
        Assert.Equal("Sonar", Clicked<SonarAbility>());
        TestMatch.Click(Enemy, new Point(5, 5), 1.6f);
        // Still a single cell, the earlier (0, 0) shot. The sonar fires nothing, the salvo is
        // untouched and only the sonar's ability is spent.
        Assert.Single(Fired());
        Assert.NotNull(salvo.AbilityHandler.Ability);
        Assert.Null(sonar.AbilityHandler.Ability);
    }

    /// <summary>Clicks the own ship holding T and gives back the skill text shown.</summary>
    private static string Clicked<T>()
    {
        TestMatch.Click(TestMatch.PlayerField, Caster<T>().PositionP);
        return TestGame.Find<Text>("SkillText").text;
    }
}
