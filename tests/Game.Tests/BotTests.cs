/*
 * Tests the bots' aiming and casting on fields built directly from FieldConfig, with at most one
 * ship each, outside any played match. The probe subclasses expose the protected hit list and the
 * normal shot. Each shot is made with enemy.Shot or MakeShot, and its results are passed back
 * through HandleResults, as the bot's own turn would do. TestMatch.Placement() is called before
 * Level.Dock is used.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The bots' aiming, on fields of the game scene with ships set by the test.
/// </summary>
public class BotTests
{
    /// <summary>
    /// Shoot makes one normal shot and feeds its results back to the bot. Single throws unless
    /// exactly one cell was fired.
    /// </summary>
    private class NormalProbe : NormalBot
    {
        public NormalProbe(Field self, Field enemy) : base(self, enemy) { }
        public HitAssistant Hits { get { return _hitman; } }
        public Point Shoot()
        {
            FieldShotResults res = NormalShot();
            HandleResults(res);
            return res.FiredCells.Single().PositionP;
        }
    }

    private class HardProbe : HardBot
    {
        public HardProbe(Field self, Field enemy) : base(self, enemy) { }
        public HitAssistant Hits { get { return _hitman; } }
    }

    private static Field EmptyField()
    {
        // Both arrays are all zeros. Grid is indexed [y, x], as the off-map test writes it.
        return Field.Create(new FieldConfig { Grid = new short[10, 10], Tiles = new short[10, 10] });
    }

    private static Field FieldWith(string ship, Point at)
    {
        TestMatch.Placement();
        Field field = EmptyField();
        Assert.True(field.TrySet(Level.Dock.CreateShip(ship, Ship.Orientation.Horizontal), at));
        return field;
    }

    /// <summary>
    /// The four-deck ship is set at (3, 3) and first hit at (4, 3), so the next shot must be an
    /// orthogonal neighbour: Manhattan distance 1. If that shot misses, (5, 3) supplies a second
    /// hit.
    /// </summary>
    [Fact]
    public void NormalShootsBesideItsFirstHitThenAlongTheShip()
    {
        Field enemy = FieldWith("FourDeck", new Point(3, 3));
        var bot = new NormalProbe(EmptyField(), enemy);

        bot.HandleResults(enemy.Shot(new Point(4, 3)));
        Point near = bot.Shoot();
        Assert.Equal(1, System.Math.Abs(near.X - 4) + System.Math.Abs(near.Y - 3));

        if (!enemy.IsHitShip(near))
            bot.HandleResults(enemy.Shot(new Point(5, 3)));
        // The loop runs while the bot holds two or more hits. Each shot must then stay on row 3
        // within x 2..7, one cell either side of the ship, and the loop is expected to end with
        // the ship sunk.
        while (bot.Hits.Count >= 2)
        {
            Point linear = bot.Shoot();
            Assert.Equal(3, linear.Y);
            Assert.InRange(linear.X, 2, 7);
        }
        Assert.True(enemy.IsEverybodyDead);
    }

    /// <summary>
    /// The one-deck ship sits in the corner at (0, 0). After it sinks, only the hard bot counts its
    /// diagonal neighbour (1, 1) as already shot. (2, 2), two cells away, stays open for both bots.
    /// </summary>
    [Fact]
    public void HardDropsTheCellsRoundASunkShipNormalKeepsThem()
    {
        Field enemy = FieldWith("OneDeck", new Point(0, 0));
        var normal = new NormalProbe(EmptyField(), enemy);
        var hard = new HardProbe(EmptyField(), enemy);

        FieldShotResults sunk = enemy.Shot(new Point(0, 0));
        normal.HandleResults(sunk);
        hard.HandleResults(sunk);

        Assert.True(sunk.ShipKilled);
        Assert.True(hard.Hits.AlreadyShooted(new Point(1, 1)));
        Assert.False(normal.Hits.AlreadyShooted(new Point(1, 1)));
        Assert.False(hard.Hits.AlreadyShooted(new Point(2, 2)));
    }

    /// <summary>
    /// Each check takes 200 random draws. With no wound, both answers must occur. After one hit on
    /// the four-deck ship, which leaves it wounded, no draw may ask to cast.
    /// </summary>
    [Fact]
    public void NormalCastsOnlyWithNoWoundedShip()
    {
        Field enemy = FieldWith("FourDeck", new Point(3, 3));
        var bot = new NormalProbe(EmptyField(), enemy);
        var wishes = Enumerable.Range(0, 200).Select(i => bot.WantToUseAbility()).ToList();
        Assert.Contains(true, wishes);
        Assert.Contains(false, wishes);

        bot.HandleResults(enemy.Shot(new Point(4, 3)));
        Assert.DoesNotContain(true, Enumerable.Range(0, 200).Select(i => bot.WantToUseAbility()));
    }

    /// <summary>
    /// The bot's own field holds one two-deck ship at (0, 0) carrying the given ability, so this
    /// ship is the only possible caster.
    /// </summary>
    private static EasyBot BotWith(ActiveAbility ability, Field enemy)
    {
        Field self = EmptyField();
        Ship ship = Level.Dock.CreateShip("TwoDeck", Ship.Orientation.Horizontal);
        ship.AbilityHandler.Ability = ability;
        Assert.True(self.TrySet(ship, new Point(0, 0)));
        return new EasyBot(self, enemy);
    }

    /// <summary>
    /// fired counts every enemy cell that no longer supports a shot. The first turn only casts, the
    /// second fires exactly one cell, and by the third every point in the ability's first result
    /// list has been fired.
    /// </summary>
    [Fact]
    public void ABotsChargedStrikeFiresAtTheStartOfItsTurn()
    {
        TestMatch.Placement();
        Field enemy = EmptyField();
        var ability = new AoE5x5AsyncAbility();
        EasyBot bot = BotWith(ability, enemy);
        System.Func<int> fired = () => Point.PointsBetween(new Point(0, 0), new Point(9, 9)).Count(p => !enemy.PointToCell(p).SupportsShot);

        bot.MakeShot();
        Assert.Contains("invoking AoE5x5AsyncAbility", UnityEngine.Engine.Lines);
        Assert.Equal(0, fired());
        bot.MakeShot();
        Assert.Equal(1, fired());
        bot.MakeShot();
        Assert.True(ability.Args.Results[0].All(p => !enemy.PointToCell(p).SupportsShot));
    }

    [Fact]
    public void ABotsCastOffTheMapFallsBackToANormalShot()
    {
        TestMatch.Placement();
        // Every grid entry is 1 except [0, 0]. The cast is expected to fall back to a normal shot,
        // which can only land on (0, 0), and the ship keeps the very same ability object.
        var grid = new short[10, 10];
        foreach (Point p in Point.PointsBetween(new Point(0, 0), new Point(9, 9)))
            grid[p.Y, p.X] = 1;
        grid[0, 0] = 0;
        Field enemy = Field.Create(new FieldConfig { Grid = grid, Tiles = new short[10, 10] });
        var ability = new AoE4x4Ability();
        EasyBot bot = BotWith(ability, enemy);

        bot.MakeShot();

        Assert.False(enemy.PointToCell(new Point(0, 0)).SupportsShot);
        Assert.Same(ability, bot.SelfField.Ships[0].AbilityHandler.Ability);
    }
}

/// <summary>
/// A two-deck ship is set at (2, 2). The four-deck ship at (7, 6) and the one-deck ship at (4, 3)
/// are refused, while (5, 3), one column further, is accepted. The count of 2 shows that refused
/// placements add no ship.
/// </summary>
public class FieldRuleTests
{
    [Fact]
    public void AShipOffTheFieldOrTouchingAnotherIsRefused()
    {
        TestMatch.Placement();
        Field field = Field.Create(new FieldConfig { Grid = new short[10, 10], Tiles = new short[10, 10] });
        Assert.True(field.TrySet(Level.Dock.CreateShip("TwoDeck", Ship.Orientation.Horizontal), new Point(2, 2)));

        Assert.False(field.TrySet(Level.Dock.CreateShip("FourDeck", Ship.Orientation.Horizontal), new Point(7, 6)));
        Assert.False(field.TrySet(Level.Dock.CreateShip("OneDeck", Ship.Orientation.Horizontal), new Point(4, 3)));
        Assert.True(field.TrySet(Level.Dock.CreateShip("OneDeck", Ship.Orientation.Horizontal), new Point(5, 3)));
        Assert.Equal(2, field.Ships.Count);
    }
}
