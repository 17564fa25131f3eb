/*
 * Keeps one grid square's state as bit flags (ship, mine, shot-able, dead) and reacts when it is
 * shot, either wounding the ship there or placing a miss mark. Field instantiates it, calls
 * Initialize and subscribes to MouseUp. Clicks are forwarded only while
 * InGameController.permissionCollider is true and the cell still accepts shots. A miss on a cell
 * whose owner passes player = true shows its mark only after a coroutine has played out the
 * computer's turn.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Cell : MonoBehaviour
{
    public event Action<Cell> MouseDown;
    public event Action<Cell> MouseUp;
    public event Action<Cell> MouseEnter;

    #region Fields

    private Ship _ship;
    private State _state;
    public Field Field;

    #endregion
    #region Properties
    public Ship Ship
    {
        get
        {
            return _ship;
        }
        // Assigning any value, null included, adds the Ship flag; it is cleared only by Reset or
        // by setting HasShip to false.
        set
        {
            _ship = value;
            AddFlag(State.Ship);
        }
    }
    /// <summary>
    /// Separate from the Dead state: Field.GetGrid sets it from the config, and Field.KillCells
    /// turns it into the Dead state.
    /// </summary>
    public bool DeadFlag { get; set; }
    public bool Dead
    {
        get { return HasFlag(State.Dead); }
        // Setting true replaces every flag with Dead alone, so the cell loses Shotable and Ship;
        // setting false is ignored, so a dead cell stays dead.
        set
        {
            if (value)
                _state = State.Dead;
        }
    }
    /// <summary>
    /// Indicated weather this cell has ship or not.
    /// </summary>
    /// 
    public bool HasShip
    {
        get { return HasFlag(State.Ship); }
        set {
            if (value) AddFlag(State.Ship);
            else RemoveFlag(State.Ship);
        }
    }

    /// <summary>
    /// All subscribers are dropped so clicks no longer reach the Field. Dead = true then overwrites
    /// the Mine flag just added, e.g. state 0x06 (Shotable|Mine) becomes 0x08.
    /// </summary>
    public void DoSuicide()
    {
        MouseDown = null;
        MouseUp = null;
        MouseEnter = null;
        AddFlag(State.Mine);
        Dead = true;
    }
    /// <summary>
    /// Indicated weather this cell is set a Mine or not.
    /// </summary>
    public bool HasMine
    {
        get { return HasFlag(State.Mine); }
        set
        {
            if (value) AddFlag(State.Mine);
            else RemoveFlag(State.Mine);
        }
    }
    /// <summary>
    /// Flag wheter this cell accepts shots, or empty shots have already spent
    /// on it.
    /// </summary>
    public bool SupportsShot
    {
        get { return HasFlag(State.Shotable); }
        set
        {
            if (value) AddFlag(State.Shotable);
            else RemoveFlag(State.Shotable);
        }
    }
    /// <summary>
    /// Unity calls this on mouse release over the collider; cells that were already shot stay
    /// silent.
    /// </summary>
    private void OnMouseUp()
    {
        if (InGameController.permissionCollider)
        {
            if (SupportsShot && MouseUp != null)
                MouseUp(this);
        }
    }
    /// <summary>
    /// Position of this cell on Grid.
    /// </summary>
    public Point PositionP { get; set; }
    #endregion

    private void Awake()
    {
        // Runs at Instantiate, before Initialize, so a new cell starts Shotable with no ship.
        Reset();
    }

    public void Reset()
    {
        // Dead cells keep their state across resets.
        if (!Dead)
        {
            _ship = null;
            _state = State.Shotable;
        }
    }

    public void Shot(bool player, bool bot)
    {
        // Dead cells ignore shots entirely and keep their flags.
        if (Dead)
            return;

        if (Ship != null)
        {
            Vector3 markPosition = MonoBehelper.PositionV(this);
            // A z of -1 puts the mark in front of cells, which GetGrid places at z 2.
            markPosition[2] = -1f;
            Level.Marker.SetMark(MarkType.Wound, markPosition, true);
            Ship.Wound();
            if (SoundScript._voiceOnOff == true)
            {
                ButtonClickedSound.shotSound.Play();
            }
        }
        else if (player)
        {
            StartCoroutine(MarkMissAfterComputerTurn());
        }
        else
        {
            Vector3 markPosition = MonoBehelper.PositionV(this);
            markPosition[2] = -1f;
            Level.Marker.SetMark(MarkType.Miss, markPosition, true);
        }

        // Once Shotable is cleared, Field.AlreadyShooted skips this cell and OnMouseUp stops
        // forwarding clicks; this happens before a delayed miss mark appears.
        RemoveFlag(State.Shotable);
    }

    /// <summary>
    /// Blocks input and shows the computer's turn for a random 0.75 to 1.5 seconds, then restores
    /// the player's turn and places the miss mark.
    /// </summary>
    public IEnumerator MarkMissAfterComputerTurn()
    {
        InGameLocalisation.ChangeShipsNdTurnTxt("CompMove");
        PanelAboutSkills.turnClocksON();
        InGameController.permissionCollider = false;
        float rand = UnityEngine.Random.Range(0.75f, 1.5f);
        yield return new WaitForSeconds(rand);
        InGameLocalisation.ChangeShipsNdTurnTxt("YourMove");
        PanelAboutSkills.turnClocksOff();
        InGameController.permissionCollider = true;
        Vector3 markPosition = MonoBehelper.PositionV(this);
        markPosition[2] = -1f;
        Level.Marker.SetMark(MarkType.Miss, markPosition, true);
    }

    private void AddFlag(State flags)
    {
        _state |= flags;
    }
    private void RemoveFlag(State flags)
    {
        _state &= ~flags;
    }
    /// <summary>
    /// True when any bit of the argument is set.
    /// </summary>
    private bool HasFlag(State flags)
    {
        return (_state & flags) != 0;
    }

    /// <summary>
    /// PositionP holds (column, row); the cell is parented under the field so it moves with it.
    /// </summary>
    public void Initialize(Field field, Vector3 positionV, Point positionP)
    {
        this.Field = field;
        this.PositionP = positionP;

        MonoBehelper.PositionV(this, positionV);
        this.transform.SetParent(field.transform);
    }

    /// <summary>
    /// Distinct bits, so the values combine in _state.
    /// </summary>
    [Flags]
    public enum State
    {
        Ship = 0x01,
        Mine = 0x02,
        Shotable = 0x04,
        Dead = 0x08,
    }

    private TilesData.Tile assignedTile;
    public TilesData.Tile Tile
    {
        get { return assignedTile; }
        set
        {
            assignedTile = value;
            // Requires a SpriteRenderer on this object; the sprite changes at once.
            GetComponent<SpriteRenderer>().sprite = value.sprite;
        }
    }
}
