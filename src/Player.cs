/*
 * Player holds both fields and an AbilityManager. Its OnFinishedTurn ticks the manager and then
 * raises FinishedTurn, and OnPrepearingReady re-parents ships under the field before raising
 * ReadyToPlay. For HumanPlayer, a ready chargeable fires at once. Otherwise it listens for clicks
 * on the enemy field and on its own living ships. A ship click selects that ship's ability and
 * stops aiming until the manager disables the ability. A shot that hits keeps the turn.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class HumanPlayer : Player
{
    public event Action<Point> MadeShot;

    public HumanPlayer(Field self, Field enemy) : base(self, enemy)
    {
        // When an ability ends, aiming at the enemy field resumes.
        _abManager.AbilityDisabled += () => HandleEnemy(true);
    }

    public void SkipTurn()
    {
        HandleEnemy(false);
        OnFinishedTurn();
    }

    public override void MakeShot()
    {
        if (_abManager.ChargableReady)
        {            
            _abManager.UseChargable();
            OnFinishedTurn();
        }
        else
        {
            HandleEnemy(true);
            foreach (Ship ship in SelfField.Ships)
            {
                // Removing the handler first keeps repeated turns from subscribing twice; only
                // living ships get it again.
                ship.MouseDown -= Ship_MouseDown;
                if (ship.Health.Alive)
                    ship.MouseDown += Ship_MouseDown;
            }
        }
    }

    public void HandleEnemy(bool handle)
    {
        // Same remove-then-add pattern, so at most one subscription exists. The handler fires on
        // the field's MouseUp.
        EnemyField.MouseUp -= EnemyField_MouseDown;
        if (handle)
        {
            EnemyField.MouseUp += EnemyField_MouseDown;
        }
    }

	private void Ship_MouseDown(object sender)
    {
        AbilityHandler handler = (sender as Ship).AbilityHandler;

        if(handler.Ability == null)
            return;

        // The panel text is updated before the ability is handed over.
        InGameLocalisation.ChangeTxtSkill(handler.Ability.ToString());

        HandleEnemy(false);
        var config = new AbilityConfig(sender as Ship, SelfField, EnemyField);
        _abManager.Set(handler.Ability as ActiveAbility, config);
    }

    private void EnemyField_MouseDown(object sender, SeaEventArgs e)
    {
        var args = e as FieldAimEventArgs;
	
        // Clicks on points that can't be shot are ignored, and the turn continues.
        if (args.ShotableTarget)
        {
            SelfField.MakeShotFromRandomCannon(args.PositionV);
            FieldShotResults res = EnemyField.Shot(args.PositionP);
            OnMadeShot(args.PositionP);

            // A miss or the last enemy ship sinking stops aiming and ends the turn.
            if (res.NoMoreShips || res.NoHits)
            {
                HandleEnemy(false);
                OnFinishedTurn();
            }
        }
    }

    private void OnMadeShot(Point p)
    {
        if (MadeShot != null)
            MadeShot(p);
    }

    public override void PrepeareToFight()
    {
        PrepareManager manager = new PrepareManager();
        manager.Done += OnPrepearingReady;
        manager.InitField(SelfField);
    }
}

public abstract class Player : IPlayer
{
    protected AbilityManager _abManager;

    public event Action FinishedTurn;
    public event Action ReadyToPlay;

    public Player(Field self, Field enemy)
    {
        SelfField = self;
        EnemyField = enemy;
        _abManager = new AbilityManager();
        _abManager.AbilityUsed += AbilityManager_AbilityUsed;
    }

    private void AbilityManager_AbilityUsed(ActiveAbility sender, FieldShotResults res)
    {
        // Ability results on the enemy field, or no result at all, end the turn; results on the
        // own field do not.
        if (res == null || res.Target == EnemyField)
            OnFinishedTurn();
    }

    public abstract void MakeShot();

    public abstract void PrepeareToFight();

    public void ShowShips()
    {
        SelfField.ShowShips();
    }

    public void ShowField()
    {
        MonoBehelper.Visible(SelfField, value: true);
    }

    private void OnReadyToPlay()
    {
        if (ReadyToPlay != null)
            ReadyToPlay();
    }

    protected void OnFinishedTurn()
    {
        // The manager ticks before listeners learn that the turn ended.
        _abManager.Tick();

        if (FinishedTurn != null)
            FinishedTurn();
    }

    protected void OnPrepearingReady()
    {
        foreach (Ship ship in SelfField.Ships)
        {
            // Ships are re-parented under their field once placement is done.
            ship.transform.parent = SelfField.transform;
        }

        OnReadyToPlay();
    }

    public Field SelfField { get; private set; }
    public Field EnemyField { get; private set; }
}
