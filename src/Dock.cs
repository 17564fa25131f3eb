using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Makes the mission's ships from the prefabs and keeps the player's unplaced ones beside the field,
/// each at its own SpawnCoords, laid out row by row so that none overlap.
/// </summary>
public class Dock : MonoBehaviour, IDock
{
    /// <summary>
    /// Width of the dock in cells.
    /// </summary>
    private const int Width = 9;

    public List<Ship> shipPrefabs = new List<Ship>();

    private List<Ship> _ships = new List<Ship>();

    public IEnumerable<Ship> Ships
    {
        get { return _ships; }
    }

    public Ship CreateShip(string name, Ship.Orientation direction)
    {
        Ship ship = Instantiate(shipPrefabs.First(s => s.Name == name));
        ship.Direction = direction;
        return ship;
    }

    public void InitShipsForPlayer()
    {
        _ships = MakeShips(MissionFactory.Current.PlayerShips);
    }

    public IEnumerable<Ship> GetShipsForBot()
    {
        return MakeShips(MissionFactory.Current.BotShips);
    }

    public Ship Duplicate(Ship ship)
    {
        Ship copy = CreateShip(ship.Name, Ship.Orientation.Horizontal);
        ActiveAbility ability = ship.AbilityHandler.Ability;
        copy.AbilityHandler.Ability = ability == null ? null : Level.AbilityFactory.Create(ability.GetType().Name);
        Place(copy, ship.SpawnCoords);
        _ships.Add(copy);
        return copy;
    }

    public void RotateToOrigin(Ship s)
    {
        s.Direction = Ship.Orientation.Horizontal;
    }

    public void ReturnBack(Ship s)
    {
        RotateToOrigin(s);
        s.SmoothMove(PointToVector(s.SpawnCoords), new TransitionConfig(TimeSpan.FromMilliseconds(200), null));
    }

    public Vector3 PointToVector(Point p)
    {
        float cell = Level.FieldPrefab.Cell.GetComponent<BoxCollider2D>().size.x;
        return this.PositionV() + new Vector3(p.X, -p.Y) * cell;
    }

    /// <summary>
    /// A vertical ship stands on its SpawnCoords and reaches up, so a row is as high as its tallest
    /// ship, and an empty row and column part the ships.
    /// </summary>
    private List<Ship> MakeShips(IEnumerable<ShipParams> kinds)
    {
        var ships = new List<Ship>();
        int x = 0, top = 0, rowHeight = 1;

        foreach (ShipParams kind in kinds)
        {
            for (int i = 0; i < kind.Count; i++)
            {
                Ship ship = CreateShip(kind.Name, Ship.Orientation.Horizontal);
                ship.AbilityHandler.Ability = Level.AbilityFactory.Create(kind.Ability);
                if (!string.IsNullOrEmpty(kind.Direction))
                {
                    ship.Direction = kind.Direction.ToEnum<Ship.Orientation>();
                    ship.Fixed = true;
                }

                bool vertical = ship.Direction == Ship.Orientation.Vertical;
                int width = vertical ? 1 : ship.BodyLength;
                int height = vertical ? ship.BodyLength : 1;
                if (x + width > Width)
                {
                    x = 0;
                    top += rowHeight + 1;
                    rowHeight = 1;
                }

                Place(ship, new Point(x, top + height - 1));
                x += width + 1;
                rowHeight = Math.Max(rowHeight, height);
                ships.Add(ship);
            }
        }

        return ships;
    }

    private void Place(Ship ship, Point spawn)
    {
        ship.SpawnCoords = spawn;
        ship.PositionV(PointToVector(spawn));
    }
}
