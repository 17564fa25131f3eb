using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Marks the 5x5 square centred on the target with warnings. After two finished turns of its owner
/// it is Ready, and the strike fires on the square; it fails if its ship sinks first.
/// </summary>
public class AoE5x5AsyncAbility : ActiveAbility, IChargable
{
    private const int ChargeTurns = 2;

    private int _turns;
    private List<Point> _square;

    protected override void Use(Point target)
    {
        _square = Area(target.Add(-2, -2), target.Add(2, 2));

        foreach (Point p in _square)
            Mark(MarkType.Warning, p);

        OnUsed(null);
    }

    public void ReduceCooldown()
    {
        _turns++;
    }

    public bool Ready
    {
        get { return _turns >= ChargeTurns; }
    }

    public bool Failed
    {
        get { return Config.Caster.Health.Dead; }
    }

    public Action BeforeUsing
    {
        get
        {
            return () => Level.Marker.Erase(m => m.Warning && _square.Any(p => IsOver(m, p)));
        }
    }

    public AbilityUsedEventArgs Args
    {
        get { return new AbilityUsedEventArgs(Config.Enemy, c => false, _square); }
    }

    private bool IsOver(Mark mark, Point p)
    {
        UnityEngine.Vector3 cell = Config.Enemy.PointToCell(p).PositionV();
        UnityEngine.Vector3 pos = mark.PositionV();
        return pos.x.Equals(cell.x) && pos.y.Equals(cell.y);
    }
}
