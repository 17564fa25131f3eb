/*
 * Runs a computer player's turn on top of Player. MakeShot fires a ready chargeable ability first.
 * Otherwise it casts a random ship ability when the subclass's WantToUseAbility says so, or else
 * fires the subclass's NormalShot. Every fired cell is passed to a HitAssistant that tracks the
 * enemy points not yet shot at, and each kill calls the subclass's SearchNextShip. Parse builds
 * the concrete bot by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class Bot : Player
{
    protected enum SearchingDirection {
        Forward = 1,
        Backward = -1
    }

    protected HitAssistant _hitman;

    public Bot(Field self, Field enemy) : base(self, enemy)
    {
        _hitman = new HitAssistant(enemy);
        // When the ability manager disables an ability, the bot falls back to a normal shot
        // instead of waiting for input.
        _abManager.AbilityDisabled += MakeNormalShot;
        // Player's constructor subscribed its own AbilityUsed handler first, so it may end the
        // turn before this handler records the results.
        _abManager.AbilityUsed += AbilityManager_AbilityUsed;
    }

    public static Bot Parse(string difficulty, Field self, Field enemy)
    {
        // The type name is the difficulty plus "bot", matched without case, so "Hard" resolves a
        // class such as HardBot. An unknown name throws here.
        Type type = Type.GetType(difficulty + "bot", throwOnError: true, ignoreCase: true);
        // The resolved type needs a public constructor taking exactly (Field, Field).
        ConstructorInfo ctor = type.GetConstructor(new Type[] { typeof(Field), typeof(Field) });
        return ctor.Invoke(new object[] { self, enemy }) as Bot;
    }

    public void HandleResults(FieldShotResults res)
    {
        foreach(Cell c in res.FiredCells)
        {
            _hitman.Add(c.PositionP);
        }

        if (res.ShipKilled)
        {
            SearchNextShip();
        }
    }

    public abstract bool WantToUseAbility();
    public abstract void SearchNextShip();
    protected abstract FieldShotResults NormalShot();

    protected Point RandomShot()
    {
        return _hitman.GetRandom();
    }

    private void AbilityManager_AbilityUsed(ActiveAbility sender, FieldShotResults res)
    {
        if (res != null)
        {
            // Results on the bot's own field are skipped, because the hit assistant only tracks
            // points on the enemy field.
            if (res.Target != SelfField)
            {
                HandleResults(res);
            }
        }
    }

    public override void MakeShot()
    {
        if (_abManager.ChargableReady)
        {
            FieldShotResults res = _abManager.UseChargable();
            HandleResults(res);
            OnFinishedTurn();
        }
        else if (WantToUseAbility())
        {
            MakeAbilityShot();
        }
        else
        {
            MakeNormalShot();
        }
    }

    private void MakeNormalShot()
    {
        FieldShotResults res = NormalShot();

        HandleResults(res);

        // A shot that hits keeps the turn, so MakeShot recurses until a miss or the last enemy
        // ship sinks.
        if (res.NoMoreShips || res.NoHits)
            OnFinishedTurn();
        else
            MakeShot();
    }

    public override void PrepeareToFight()
    {
        MonoBehelper.Visible(SelfField, value: true);
        SelfField.SpawnShips(Level.Dock.GetShipsForBot());
        
        foreach (Ship ship in SelfField.Ships)
        {
            MonoBehelper.PositionV(ship, SelfField.PointToVector(ship.PositionP));
        }

        OnPrepearingReady();
    }

	public void MakeAbilityShot()
    {
        Ship ship = GetRandomHandler();

        if (ship != null)
        {
            var config = new AbilityConfig(ship, SelfField, EnemyField);            
            var ability = ship.AbilityHandler.Ability as ActiveAbility;
            _abManager.Handle(ability, true);
            Debug.Log("invoking " + ability);


            // CastLike is generic; closing it over GetType() passes the concrete bot subclass, not
            // Bot, as the type argument.
            MethodInfo openPoly = ability.GetType().GetMethod("CastLike");
            MethodInfo closedPoly = openPoly.MakeGenericMethod(new[] { GetType() });
            closedPoly.Invoke(ability, new[] { config });
        }
        else
        {
            // No living ship carries an ability, so the turn becomes an ordinary shot.
            MakeNormalShot();
        }
    }

    private Ship GetRandomHandler()
    {
        // Only living ships that have an ability are candidates; null is returned when none
        // qualify.
        List<Ship> ships = SelfField.Ships
            .Where(s => s.Health.Alive && s.AbilityHandler.Ability != null).ToList();

        if(ships.Count > 0)
            return ListHelper.Random(ships);

        return null;
    }
}
