/*
 * Event payloads for sea actions. They share an abstract base that only subclasses can construct.
 * One type carries an aimed cell with its grid point and world position. The other carries an
 * ability's target field, a cell predicate and groups of result points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SeaEventArgs
{
    protected SeaEventArgs()
    {

    }
}

public sealed class FieldAimEventArgs : SeaEventArgs
{
    public readonly Point PositionP;

    public readonly Cell Target;
    public readonly Vector3 PositionV;

    public FieldAimEventArgs(Cell target, Point posP, Vector3 posV)
    {
        PositionP = posP;
        Target = target;
        PositionV = posV;
    }

    /// <summary>
    /// Reads Target.SupportsShot, so a null Target throws NullReferenceException.
    /// </summary>
    public bool ShotableTarget { get { return Target.SupportsShot; } }
}

public sealed class AbilityUsedEventArgs:SeaEventArgs
{
    /// <summary>
    /// params lets callers pass any number of point groups, each kept as one array element.
    /// </summary>
    public AbilityUsedEventArgs(Field target, Func<Cell, bool> predicate, params IEnumerable<Point>[] results)
    {
        Predicate = predicate;
        Results = results;
        Target = target;
    }

    public Func<Cell, bool> Predicate { get; private set; }

    public IEnumerable<Point>[] Results { get; private set; }

    public Field Target { get; private set; }
}
