using System.Linq;
using Xunit;

/// <summary>
/// The bots' aiming, on fields of the game scene with ships set by the test.
/// </summary>
public class BotTests
{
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
        return Field.Create(new FieldConfig { Grid = new short[10, 10], Tiles = new short[10, 10] });
    }

    private static Field FieldWith(string ship, Point at)
    {
        TestMatch.Placement();
        Field field = EmptyField();
        Assert.True(field.TrySet(Level.Dock.CreateShip(ship, Ship.Orientation.Horizontal), at));
        return field;
    }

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
        while (bot.Hits.Count >= 2)
        {
            Point linear = bot.Shoot();
            Assert.Equal(3, linear.Y);
            Assert.InRange(linear.X, 2, 7);
        }
        Assert.True(enemy.IsEverybodyDead);
    }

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
}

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
