/*
 * Summarises one Field.Shot call: which cells were fired, whether any hit a ship, whether a ship
 * died and whether it was an ability shot; Field sets NoMoreShips afterwards.
 */
using System.Collections.Generic;

public class FieldShotResults
{
    public FieldShotResults(Field sender, bool isAbility)
    {
        FiredCells = new List<Cell>();
        NoHits = true;
        ShipKilled = false;
        AbilityUsed = isAbility;
        Target = sender;
    }

    public void AddShot(Cell c)
    {
        // Read after Cell.Shot has wounded the ship, so a killing hit sets ShipKilled.
        if (c.HasShip)
        {
            NoHits = false;

            if (c.Ship.Health.Dead)
                ShipKilled = true;
        }

        FiredCells.Add(c);
    }

    #region Properties
    public List<Cell> FiredCells { get; private set; }
    public bool NoMoreShips { get; set; }
    public bool NoHits { get; private set; }
    public bool ShipKilled { get; private set; }
    public bool AbilityUsed { get; private set; }
    public Field Target { get; private set; }
    #endregion
}
