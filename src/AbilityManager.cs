using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One player's abilities in play: it forwards their Used and Disabled, keeps the chargeable ones
/// that were used until their strike, and counts their turns down.
/// </summary>
public class AbilityManager
{
    public event Action<ActiveAbility, FieldShotResults> AbilityUsed;
    public event Action AbilityDisabled;

    private ActiveAbility _pending;
    private readonly List<IChargable> _charging = new List<IChargable>();

    public void Handle(ActiveAbility ability, bool handle)
    {
        // Removing first keeps at most one subscription whatever handle is.
        ability.Used -= Ability_Used;
        ability.Disabled -= Ability_Disabled;
        if (handle)
        {
            ability.Used += Ability_Used;
            ability.Disabled += Ability_Disabled;
        }
    }

    /// <summary>
    /// The human picks an ability: the same one again cancels it; another one replaces the pending
    /// one without raising AbilityDisabled, so normal shots stay off.
    /// </summary>
    public void Set(ActiveAbility ability, AbilityConfig config)
    {
        if (ability == _pending)
        {
            ability.Disable();
            return;
        }

        if (_pending != null)
        {
            Handle(_pending, false);
            _pending.Disable();
        }

        _pending = ability;
        Handle(ability, true);
        ability.CastLike<HumanPlayer>(config);
    }

    /// <summary>
    /// Counts a finished turn for each charging ability; those whose ship sank are dropped.
    /// </summary>
    public void Tick()
    {
        foreach (IChargable chargable in _charging.ToList())
        {
            chargable.ReduceCooldown();
            if (chargable.Failed)
            {
                chargable.BeforeUsing();
                _charging.Remove(chargable);
            }
        }
    }

    public bool ChargableReady
    {
        get { return _charging.Any(c => c.Ready); }
    }

    /// <summary>
    /// Fires the ready strike; the caller ends the turn, so AbilityUsed is not raised.
    /// </summary>
    public FieldShotResults UseChargable()
    {
        IChargable chargable = _charging.First(c => c.Ready);
        _charging.Remove(chargable);
        chargable.BeforeUsing();

        AbilityUsedEventArgs args = chargable.Args;
        return args.Target.Shot(args.Predicate, args.Results);
    }

    private void Ability_Used(ActiveAbility ability, FieldShotResults results)
    {
        Forget(ability);

        // Kept before the event, so the turn that the cast ends is counted.
        if (ability is IChargable)
            _charging.Add(ability as IChargable);

        if (AbilityUsed != null)
            AbilityUsed(ability, results);
    }

    private void Ability_Disabled(ActiveAbility ability)
    {
        Forget(ability);

        if (AbilityDisabled != null)
            AbilityDisabled();
    }

    private void Forget(ActiveAbility ability)
    {
        Handle(ability, false);
        if (_pending == ability)
            _pending = null;
    }
}
