/*
 * Contract for a ship dock that creates, duplicates, places and returns ships for the player or
 * bot, and maps grid points to world positions.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IDock {
    Ship CreateShip(string name, Ship.Orientation direction);
    IEnumerable<Ship> Ships { get; }

    void InitShipsForPlayer();

    Ship Duplicate(Ship ship);

    void RotateToOrigin(Ship s);
    void ReturnBack(Ship s);
    Vector3 PointToVector(Point p);
    IEnumerable<Ship> GetShipsForBot();
}
