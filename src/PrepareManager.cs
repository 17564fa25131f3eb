/*
 * Runs the ship-placement phase. The constructor switches to the prepare panel and wires its four
 * buttons. InitField positions the field, asks the dock for ships and subscribes to their mouse
 * events. Pressing a placed ship lifts it off the field, and dropping it places it if the
 * mission's deck limit and the field allow, otherwise the dock takes it back. Auto-locate and Play
 * both top up the fleet to the deck limit and let the field place whatever is unplaced. Play then
 * detaches the handlers, hides the panel, raises Done and switches the game into play mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PrepareManager
{
    /// <summary>
    /// Static, so the throttle is shared by every instance.
    /// </summary>
    public static float lastAutoLocateTime;
    private bool _rotationMode;

    private List<Ship> _ships;

    private IDock _dock;

    private PreparingPanel _prepearePanel;

    private Field _field;

    private bool _advancedMode;
    private Button _playButton;

    public PrepareManager()
    {
        _dock = Level.Dock;

        PanelHolder.Set(Panels.Prepare);
        _prepearePanel = PanelHolder.Current as PreparingPanel;
        _playButton = PreparingPanel.playBtn.GetComponent<Button>();
        _prepearePanel.Play += PreparingPanel_PlayClick;
        _prepearePanel.RemoveShips += PreparingPanel_RemoveShipsClick;
        _prepearePanel.Rotate += PreparingPanel_RotateClick;
        _prepearePanel.AutoLocate += PreparingPanel_AutoLocateClick;

        _advancedMode = false;
    }

    public event Action Done;

    public void InitField(Field f)
    {
        _ships = new List<Ship>();
        _field = f;
        // Same position PvEManager later gives the first player's field.
        _field.PositionV(new Vector3(-6.75f, 1.48f));
        _field.Visible(true);
        _prepearePanel.Visible(true); 
        _dock.InitShipsForPlayer();
        foreach (Ship ship in _dock.Ships)
        {
            HandleShip(ship);
            // `|=` keeps the flag true once any dock ship name contains "Advanced".
            _advancedMode |= ship.name.Contains("Advanced");
        }
    }

    private void HandleShip(Ship ship)
    {
        ship.MouseDown += Ship_MouseDown;
        ship.MouseUp += Ship_MouseUp;
        // Attaches the ship's own follow-the-mouse drag handler.
        ship.Dragging = true;
        ship.Visible(true);
        _ships.Add(ship);
    }

    private void Ship_MouseDown(Ship sender)
    {
        if (sender.IsOnField)
        {
            // Lifting a placed ship frees its cells, so the next MouseUp validates it again from
            // scratch.
            RemoveFromField(sender);
        }
    }

    private void Ship_MouseUp(Ship sender)
    {
        SetOrReturn(sender);
    }

    private void HideUnusedShips()
    {
        foreach (Ship ship in _ships.Where(s => !s.IsOnField))
        {
            ship.Visible(false);
        }
    }

    private void PreparingPanel_PlayClick()
    {
        // Unplaced ships are spawned before the handlers are removed, so the field is full when
        // battle starts.
        SpawnRestShips();
        UnsubscribeShips();
        HideButtons();
        RotationMode(false);
        OnDone();
        InGameController.gameMode = true;
        InGameLocalisation.ChangeShipsNdTurnTxt("YourMove");

        // When textSkill is set, it shows the skills panel, blocks ship mouse input through
        // permissionCollider and hides the banner.
        if (InGameLocalisation.textSkill == true)
        {
            InGameLocalisation.ChangeTxtSkill("NoneSkill");
            PanelAboutSkills.abSkills.SetActive(true);
            InGameController.permissionCollider = false;
            AppodealAds.Unity.Api.Appodeal.hide(InGameController.BannerAdType);
        }
        else
        {
            InGameLocalisation.ChangeTxtSkill("prost");
        }
    }

    private void PreparingPanel_RemoveShipsClick()
    {
        RemoveShips();
        _playButton.Visible(false);
    }

    private void PreparingPanel_RotateClick()
    {
        RotationMode(!_rotationMode);
    }

    private void PreparingPanel_AutoLocateClick()
    {
        // Half-second real-time throttle. With a last run at 10.0, a click at 10.3 is ignored and
        // a click at 10.6 runs. The log line runs either way.
        if (lastAutoLocateTime + .5f < Time.realtimeSinceStartup)
        {
            lastAutoLocateTime = Time.realtimeSinceStartup;
            AutoLocateCode();
        }

        Debug.Log("AutoBtn clicked");
    }

    private void AutoLocateCode()
    {
        // With every ship placed, a click resets the field and marks all ships unplaced, giving a
        // fresh layout. Otherwise only the unplaced ships are spawned and placed ones stay.
        if (_ships.All(s => s.IsOnField))
        {
            _field.Reset();

            foreach (Ship s in _ships)
            {
                s.IsOnField = false;
            }
        }

        SpawnRestShips();
        ShowPlayOnceAllShipsOnField();
    }

    private void ShowPlayOnceAllShipsOnField()
    {
        if (AllShipsOnField)
            _playButton.Visible(true);
    }

    private void RemoveFromField(Ship ship)
    {
        _field.Remove(ship);
    }

    private void SetOrReturn(Ship ship)
    {
        if (!CanSet(ship))
        {
            _dock.ReturnBack(ship);
        }
        // The Play button is only shown here, never hidden. Hiding happens in the remove-ships
        // handler.
        ShowPlayOnceAllShipsOnField();
    }

    private void GetCopyOf(Ship ship)
    {
        if (DuplicateRequired(ship))
        {
            Ship result = _dock.Duplicate(ship);
            if (result != null)
                HandleShip(result);
        }
    }

    private bool CanSet(Ship ship)
    {
        // Counts decks already on the field. With limit 20, 18 placed and a 3-deck ship, 21
        // exceeds the limit, and `&&` skips TrySet.
        int currentDecks = _ships.Where(s => s.IsOnField).Sum(s => s.BodyLength);
        bool isCountAllowed = MissionFactory.Current.Limit >= currentDecks + ship.BodyLength;
        return isCountAllowed && _field.TrySet(ship);
    }

    private bool DuplicateRequired(Ship ship)
    {
        // Prefers revealing an unplaced ship with the same Name. A duplicate is requested only
        // when none exists.
        Ship almostAlternative = _ships.Where(s => !s.IsOnField).FirstOrDefault(s => s.Name.Equals(ship.Name));
        if (almostAlternative != null)
        {
            almostAlternative.Visible(true);
            return false;
        }
        return true;
    }

    private void SpawnRestShips()
    {
        FillShipsToMaxDeckCount();

        foreach (Ship ship in _ships)
        {
            ship.Visible(true);
        }

        // Only ships not yet on the field are handed to the field.
        _field.SpawnShips(_ships.Where(s => !s.IsOnField));
    }

    private void FillShipsToMaxDeckCount()
    {
        // Sums decks of all ships, placed or not, and adds random duplicates until the sum reaches
        // the limit. A pick that would overshoot is skipped and the loop draws again. With limit
        // 10 and sum 8, a 3-deck pick is skipped and a 2-deck one is accepted.
        int currentSum = _ships.Sum(s => s.BodyLength);
        while (MissionFactory.Current.Limit > currentSum)
        {
            Ship oneMoreShip = _ships.Random();
            Debug.Log("still random");
            if (oneMoreShip.BodyLength + currentSum > MissionFactory.Current.Limit) continue;
            Ship ship = _dock.Duplicate(oneMoreShip);
            if (ship != null)
            {
                HandleShip(ship);
                currentSum += ship.BodyLength;
            }

        }
    }

    private void UnsubscribeShips()
    {
        // Detaches placement handlers so ships stop reacting to clicks during battle.
        foreach (Ship ship in _ships)
        {
            ship.MouseDrag -= Ship_MouseDown;
            ship.MouseUp -= Ship_MouseUp;
            ship.MouseDown -= Ship_MouseDown;
        }
    }

    private void HideButtons()
    {
        _prepearePanel.ToggleVisibility();
    }

    public void showButtons()
    {
        _prepearePanel.Visible();
    }

    private void RemoveShips()
    {
        foreach (Ship ship in _ships)
        {
            // The Direction setter ignores Fixed ships.
            ship.Direction = Ship.Orientation.Horizontal;
            // Each ship slides to its dock spawn point over 200 ms. The field reset then clears
            // cell occupancy.
            TransitionHelper.SmoothMove(ship, _dock.PointToVector(ship.SpawnCoords), new TransitionConfig(TimeSpan.FromMilliseconds(200), null));
            ship.IsOnField = false;
        }
        _field.Reset();
    }

    private void RotationMode(bool val)
    {
        // Only non-Fixed ships are highlighted and get Rotator on drag.
        foreach (Ship s in _ships.Where(s => !s.Fixed))
        {
            s.Highlight(val);
            if (val) s.MouseDrag += Rotator;
            else s.MouseDrag -= Rotator;
        }
        _rotationMode = val;
    }

    private void Rotator(Ship sender)
    {
        sender.ToggleOrientation();
        // Leaving rotation mode detaches Rotator from all ships, so one Rotate click turns one
        // ship.
        RotationMode(false);
    }

    private void OnDone()
    {
        if (Done != null)
            Done();
    }

    /// <summary>
    /// All returns true on an empty list.
    /// </summary>
    private bool AllShipsOnField { get { return _ships.All(s => s.IsOnField); } }
}
