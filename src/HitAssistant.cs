/*
 * Keeps a shooter's knowledge of the enemy field: which on-map points are still unshot, and which
 * hit points belong to each wounded ship. The constructor lists every on-map point. Add removes a
 * point and groups hits by ship. When that ship dies, Add drops its group and queues the ship's
 * buffer area as extra shots, which RemoveExtraShots later removes from the available list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class HitAssistant
{
    private Dictionary<Ship, List<Point>> _hits;
    private Field _enemyfield;
    private List<Point> _extraShots;
    private List<Point> _availableShots;

    public HitAssistant(Field enemyField)
    {
        _hits = new Dictionary<Ship, List<Point>>();
        _enemyfield = enemyField;
        _extraShots = new List<Point>();

        _availableShots = new List<Point>();
        GenerateShots();
    }

    public Point GetRandom()
    {
        // Picks uniformly from the points still available, so a point is never repeated once Add
        // has removed it.
        var indx = UnityEngine.Random.Range(0, _availableShots.Count);
        return _availableShots[indx];
    }

    private void GenerateShots()
    {
        int height = _enemyfield.Height;
        int width = _enemyfield.Width;

        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                // Point takes (x, y), so j is the column and i the row.
                var point = new Point(j, i);
                if (!_enemyfield.BeyondMap(point))
                    _availableShots.Add(point);
            }
        }
    }

    public void Add(Point p)
    {
        var ship = _enemyfield.PointToCell(p).Ship;
        _availableShots.Remove(p);

        if (ship == null)
            return;

        if (_hits.ContainsKey(ship))
        {
            _hits[ship].Add(p);
        }
        else
        {
            _hits.Add(ship, new List<Point> { p });
        }

        if (ship.Health.Dead)
        {
            _hits.Remove(ship);
            // Buffer points stay shootable until RemoveExtraShots is called.
            _extraShots.AddRange(ship.BufferArea);
        }
    }

	public void RemoveExtraShots()
    {
        _extraShots.ForEach((shot) => _availableShots.Remove(shot));
        _extraShots.Clear();
    }

    public bool AlreadyShooted(Point p)
    {
        return !_availableShots.Contains(p);
    }

    public List<Point> Current
    {
        get
        {
            // Returns the hits of the first wounded ship in the dictionary; First throws when
            // nothing is tracked.
            return _hits.First().Value;
        }
    }

    public int Count
    {
        get
        {
            // Guards Current so an empty tracker reports 0 instead of throwing.
            if (_hits.Count == 0)
                return 0;
            else
                return Current.Count;
        }
    }
}
