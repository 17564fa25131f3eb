/// <summary>
/// Fires on the 4x4 square whose top-left cell is the target.
/// </summary>
public class AoE4x4Ability : ActiveAbility
{
    protected override void Use(Point target)
    {
        OnUsed(Config.Enemy.Shot(c => false, Area(target, target.Add(3, 3))));
    }
}
