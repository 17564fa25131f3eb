using System.Linq;

/// <summary>
/// Fires on the target and its eight neighbours and stops at the first ship cell.
/// </summary>
public class MinesAbility : ActiveAbility
{
    protected override void Use(Point target)
    {
        Field enemy = Config.Enemy;
        var mines = Point.PointsBetween(target.Add(-1, -1), target.Add(1, 1)).Where(p => !enemy.MinesMap(p)).ToList();
        OnUsed(enemy.Shot(c => c.HasShip, mines));
    }
}
