/// <summary>
/// Fires nothing: marks every ship cell of the 3x3 square around the target.
/// </summary>
public class SonarAbility : ActiveAbility
{
    protected override void Use(Point target)
    {
        foreach (Point p in Area(target.Add(-1, -1), target.Add(1, 1)))
        {
            if (Config.Enemy.IsHitShip(p))
                Mark(MarkType.Sonar, p);
        }

        OnUsed(null);
    }
}
