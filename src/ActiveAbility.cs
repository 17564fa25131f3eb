using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A ship's one-time ability aimed at a cell of the enemy field. A bot aims at random, and a target
/// off the map cancels the cast; the human aims with one click on the enemy field. Used is raised
/// once it has acted, and then the ship no longer holds it; Disabled when it is cancelled.
/// </summary>
public abstract class ActiveAbility
{
    public event Action<ActiveAbility, FieldShotResults> Used;
    public event Action<ActiveAbility> Disabled;

    protected AbilityConfig Config { get; private set; }

    public void CastLike<T>(AbilityConfig config)
    {
        Config = config;

        if (typeof(Bot).IsAssignableFrom(typeof(T)))
        {
            Field enemy = config.Enemy;
            Point target = Point.RandomInArea(new Point(0, 0), new Point(enemy.Width - 1, enemy.Height - 1));

            if (enemy.BeyondMap(target))
                Disable();
            else
                Use(target);
        }
        else
        {
            config.Enemy.MouseUp += Enemy_MouseUp;
        }
    }

    public void Disable()
    {
        if (Config != null)
            Config.Enemy.MouseUp -= Enemy_MouseUp;

        if (Disabled != null)
            Disabled(this);
    }

    protected abstract void Use(Point target);

    protected void OnUsed(FieldShotResults results)
    {
        Config.Caster.AbilityHandler.Ability = null;

        if (Used != null)
            Used(this, results);
    }

    /// <summary>
    /// Points of the enemy field between two corners, without those BeyondMap refuses.
    /// </summary>
    protected List<Point> Area(Point from, Point to)
    {
        return Point.PointsBetween(from, to).Where(p => !Config.Enemy.BeyondMap(p)).ToList();
    }

    protected void Mark(MarkType type, Point p)
    {
        Vector3 v = Config.Enemy.PointToCell(p).PositionV();
        v[2] = -1f;
        Level.Marker.SetMark(type, v, true);
    }

    private void Enemy_MouseUp(Field sender, FieldAimEventArgs e)
    {
        sender.MouseUp -= Enemy_MouseUp;
        Use(e.PositionP);
    }
}
