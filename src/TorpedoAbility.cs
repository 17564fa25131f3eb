/// <summary>
/// Runs along the target's row from the left edge and stops at the first ship cell it fires on.
/// </summary>
public class TorpedoAbility : ActiveAbility
{
    protected override void Use(Point target)
    {
        Field enemy = Config.Enemy;
        OnUsed(enemy.Shot(c => c.HasShip, Area(new Point(0, target.Y), new Point(enemy.Width - 1, target.Y))));
    }
}
