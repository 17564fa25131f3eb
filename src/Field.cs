/*
 * Builds and runs one battle grid: Create instantiates the field prefab, GetGrid creates a Cell
 * for each row and column and wires its MouseUp into this field, and KillCells kills the cells the
 * config marks with 1. Grid is indexed [row, column], that is [Y, X], while Point holds (X, Y).
 * Ships are placed through TrySet or SpawnShips, which check bounds, dead cells and the buffer
 * around existing ships, then write the ship into each body cell. Shot skips cells already fired
 * on, and after Lock(true) every free cell around a sunk ship is shot automatically.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class Field : MonoBehaviour
{
    
    /// <summary>
    /// Set once in Start from whether the first child is active; both are passed to Cell.Shot,
    /// where player decides whether a miss mark is delayed.
    /// </summary>
    public bool bot = false, player = false;
    public event Action<Field, FieldAimEventArgs> MouseUp;
    public GameObject leftsideLetters;
    public GameObject rightsideLetters;
    public Cell Cell;

    void Start()
    {
        if (gameObject.transform.GetChild(0).gameObject.activeSelf == true)
        {
            bot = true;
        }
        else
        {
            player = true;
        }
    }

    public Field()
    {
        // Created at construction, so the list exists before Start or any placement.
        this.Ships = new List<Ship>();
    }

    public void MakeShotFromRandomCannon(Vector3 target)
    {
        // Only living ships that carry a CannonHandler can fire; if none qualify, nothing happens.
        var cannonsList = Ships
            .Where(s => s.Health.Alive && s.GetComponent<CannonHandler>() != null)
            .ToList();

        if (cannonsList.Count > 0)
        {
            CannonHandler cannon = cannonsList.Random().GetComponent<CannonHandler>();
            cannon.ShotTo(target);
        }
    }

    #region Properties
    /// <summary>
    /// Grid of Cells that represents this field.
    /// </summary>
    public Cell[,] Grid { get; set; }
    /// <summary>
    /// Represents ships that have been spawned on this field.
    /// </summary>
    public List<Ship> Ships { get; protected set; }
    /// <summary>
    /// Widh of this field.
    /// </summary>
    /// 
    public int Width
    {
        get { return Grid.GetLength(1); }
    }
    /// <summary>
    /// Height of this field.
    /// </summary>
    public int Height
    {
        get { return Grid.GetLength(0); }
    }
    /// <summary>
    /// Indicates wheter all ships on this field are dead.
    /// But if there wasnt spawned any ship all will return true.
    /// </summary>
    public bool IsEverybodyDead
    {
        get { return Ships.All(s => s.Health.Dead); }
    }
    #endregion

    #region Utilities
    /// <summary>
    /// Converts pixel vector to cell position.
    /// </summary>
    public Point VectorToPoint(Vector3 v)
    {
        // Assumes every cell has the size of Grid[0,0]; rows grow downward, so y divides by the
        // negative height. Example: field at (0,0), 1x1 cells, v = (2.4, -3.1) gives x = 2, y = 3.
        Vector3 cellSize = Grid[0, 0].GetComponent<BoxCollider2D>().bounds.size;
        Vector3 pos = MonoBehelper.PositionV(this);

        int x = Mathf.RoundToInt((v.x - pos.x) / cellSize.x);
        int y = Mathf.RoundToInt((v.y - pos.y) / -cellSize.y);

        return new Point(x, y);
    }
    /// <summary>
    /// Converts cell position to pixel vector.
    /// </summary>
    public Vector3 PointToVector(Point p)
    {
        Vector3 cellSize = Grid[0, 0].GetComponent<BoxCollider2D>().bounds.size;
        Vector3 pos = MonoBehelper.PositionV(this);

        // Inverse of VectorToPoint: Point (2, 3) with 1x1 cells gives (2, -3).
        float x = pos.x + p.X * cellSize.x;
        float y = pos.y - p.Y * cellSize.y;

        return new Vector3(x, y);
    }
    #endregion

    public void Lock(bool handleDeath)
    {
        // Every ship stops dragging; with handleDeath it is hidden and its death triggers
        // Ship_Dead. The two letter sets swap visibility.
        foreach (Ship ship in Ships)
        {
            ship.Dragging = false;

            if (handleDeath)
            {
                MonoBehelper.Visible(ship, false);
                ship.Dead += Ship_Dead;
            }
        }

        leftsideLetters.SetActive(!handleDeath);
        rightsideLetters.SetActive(handleDeath);
    }
    /// <summary>
    /// Creates and initializes field.
    /// </summary>
    /// <returns>Created field.</returns>
    public static Field Create(FieldConfig config)
    { 
        Field handler = Instantiate(Level.FieldPrefab, new Vector3(), Quaternion.identity);

        handler.Grid = GetGrid(handler, config);

        // Must follow GetGrid, because dead cells are made dead only once every cell exists.
        KillCells(handler.Grid);

        return handler;
    }

    private static void KillCells(Cell[,] grid)
    {
        foreach (Cell c in grid)
        {
            // Indexing by the cell's own PositionP reaches c itself.
            if (grid[c.PositionP.Y, c.PositionP.X].DeadFlag)
                c.DoSuicide();
        }
    }

    public void Reset()
    {
        // Dead cells keep their state because Cell.Reset skips them.
        Ships.Clear();
        foreach (Cell c in Grid)
            c.Reset();
    }

    public FieldShotResults Shot(Point p)
    {
        return Shot(c => true, new List<Point> { p });
    }

    public void Remove(Ship s)
    {
        // Only a placed ship is removed; its cells go back to Shotable with no ship.
        if (s.IsOnField)
        {
            foreach (Cell c in Grid)
                if (s.Equals(c.Ship))
                    c.Reset();

            s.IsOnField = false;
            Ships.Remove(s);
        }
    }

    public bool IsHitShip(Point p)
    {
        return PointToCell(p).HasShip;
    }

    private void Ship_Dead(object sender)
    {
        Ship s = sender as Ship;
        
        // Off-map and dead buffer points are dropped before PointToCell, so indexing stays in
        // range; cells that hold a ship are left alone.
        var BufArea = s.BufferArea.Where(p => !BeyondMap(p))
            .Select(p => PointToCell(p))
            .Where(c => !c.HasShip);
        foreach (var c in BufArea)
        {
            c.Shot(player,bot);
        }
    }
    public void ShowShips()
    {
        Ships.ForEach(s => MonoBehelper.Visible(s, true));
    }
    /// <summary>
    /// Tries to set ship on this field.
    /// </summary>
    public bool TrySet(Ship ship)
    {
        Vector3 pos = MonoBehelper.PositionV(ship);
        return TrySet(ship, VectorToPoint(pos));
    }
    /// <summary>
    /// Tries to set ship on this field.
    /// </summary>
    /// <param name="ship">Ship to set.</param>
    /// <param name="posP">Field position.</param>
    /// <returns>True if ship can be setted.</returns>
    public bool TrySet(Ship ship, Point posP)
    {
        // Set before CanSet so that Bounds and BufferArea describe the candidate placement; on
        // failure the ship keeps this value.
        ship.PositionP = posP;
        if (CanSet(ship))
        {
            // The ship slides to the cell over 300 ms while the grid is updated at once.
            TransitionHelper.SmoothMove(ship, PointToVector(posP),
                new TransitionConfig(TimeSpan.FromMilliseconds(300), null));
            SetShip(ship);
            return true;
        }
        return false;
    }

    public void SpawnShips(IEnumerable<Ship> ships)
    {
        // OrderByDescending is stable, so the later key wins: higher Fixed first, longer ships
        // first within each group. Each ship then gets a coin-flip orientation.
        ships = ships.OrderByDescending(s => s.BodyLength).OrderByDescending(s => s.Fixed);

        foreach (Ship ship in ships)
        {
            if (UnityEngine.Random.Range(0, 2) == 0) ship.ToggleOrientation();

            SpawnShip(ship);
        }
    }

    public FieldShotResults Shot(Func<Cell,bool> exitPredicate, params IEnumerable<Point>[] pts)
    {
        // Counts as an ability when the first point list holds more than one point. The exit
        // predicate breaks only the current list; later lists are still fired.
        FieldShotResults result = new FieldShotResults(this, pts.First().Count() > 1);

        foreach (IEnumerable<Point> pl in pts)
        {
            foreach(Point p in pl)
            {
                if (AlreadyShooted(p))
                    continue;

                Cell cell = PointToCell(p);
                cell.Shot(player, bot);
                result.AddShot(cell);

                if (exitPredicate(cell))
                    break;
            }
        }

        // Checked after all shots, so a ship sunk by this call counts.
        result.NoMoreShips = IsEverybodyDead;
        return result;
    }
    #region Internals
    protected void SpawnShip(Ship s)
    {
        // x is a random row, y a random column, and k the scan direction.
        int x = UnityEngine.Random.Range(0, Height);
        int y = UnityEngine.Random.Range(0, Width);

        int k = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;

        int tagCounter = 0;

        // Scans the row from y in direction k. Past an edge, y is clamped, the direction reverses
        // and the next row (wrapping) is scanned, so rows zigzag: Width 10, start 7, k = 1 tries
        // 7, 8, 9, then the next row from 9 down to 0. After more than Width*Height failed tries
        // the orientation flips and the count restarts; it returns only when TrySet succeeds.
        while (true)
        {
            while (y >= 0 && y < Width)
            {
                if (TrySet(s, new Point(y, x)))
                    return;

                if (tagCounter++ > Width * Height)
                {
                    s.ToggleOrientation();
                    tagCounter = 0;
                }

                y += k;
            }

            if (y <= 0)
            {
                y = 0;
                k = 1;
            }

            if (y >= Width - 1)
            {
                y = Width - 1;
                k = -1;
            }

            x++;
            x %= Height;
        }
    }

    public Cell PointToCell(Point p)
    {
        // Row is Y, column is X.
        return Grid[p.Y, p.X];
    }

    protected void SetShip(Ship ship)
    {
        for (int i = 0; i < ship.BodyLength; i++)
        {
            Point p = ship.NthBodyPoint(i);
            // Assigning Cell.Ship also sets that cell's Ship flag.
            PointToCell(p).Ship = ship;
        }

        ship.IsOnField = true;
        Ships.Add(ship);
    }

    private void OnMouseUp(object sender)
    {
        if (InGameController.permissionCollider)
        {
            if (MouseUp != null)
            {
                Vector3 Vmouse = Level.MousePosition;
                // The point comes from the mouse position, not from the clicked cell; both are
                // passed on.
                Point Pmouse = VectorToPoint(Vmouse);

                MouseUp(this, new FieldAimEventArgs(sender as Cell, Pmouse, Vmouse));
            }
        }
    }
    private bool CanSet(Ship ship)
    {
        List<Point> lbound = ship.Bounds;
        // Every point from the first to the last bound must be on the map and alive; buffer points
        // are checked for ships only when on the map, so a ship may touch the edge.
        IEnumerable<Point> pts = Point.PointsBetween(lbound.First(), lbound.Last());
        if (pts.Any(BeyondMap))
            return false;

        foreach (Point p in ship.BufferArea)
        {
            if (BeyondMap(p)) continue;
            if (IsHitShip(p)) return false;
        }

        return true;
    }

    public bool BeyondMap(Point p)
    {
        bool res = !p.Between(new Point(0, 0), new Point(Width-1, Height-1));
        // The || short-circuits, so Grid is indexed only for in-range points; dead cells count as
        // off the map.
        return res || Grid[p.Y,p.X].Dead;
    }
    public bool MinesMap(Point p)
    {
        // Applies the same test as BeyondMap.
        bool res = !p.Between(new Point(0, 0), new Point(Width - 1, Height - 1));
        return res || Grid[p.Y, p.X].Dead;
    }
    private bool AlreadyShooted(Point p)
    {
        // Cells already shot have lost Shotable.
        return !PointToCell(p).SupportsShot;
    }

    public static Cell[,] GetGrid(Field handler, FieldConfig config)
    {
        // Rows come from config.Heidht and columns from config.Width.
        Cell[,] grid = new Cell[config.Heidht, config.Width];

        for (int i = 0; i < config.Heidht; i++)
            for (int j = 0; j < config.Width; j++)
            {
                Cell pref = handler.Cell;
                Cell c = Instantiate(pref);

                grid[i, j] = c;

                Vector3 size = c.GetComponent<BoxCollider2D>().bounds.size;

                // Cells run left to right and downward at z 2; Point is (column, row).
                c.Initialize(handler, new Vector3(j * size.x, -i * size.y, 2), new Point(j, i));
                c.MouseUp += handler.OnMouseUp;

                // A config value of 1 marks the cell for KillCells.
                c.DeadFlag |= config.Grid[i, j] == 1;
            }

        return grid;
    }
    #endregion
}
