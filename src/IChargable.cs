/*
 * Contract for a cooldown ability with readiness, failure, pre-use action and arguments.
 */
using System;

public interface IChargable {
    void ReduceCooldown();

    Boolean Ready { get; }
    Boolean Failed { get; }
    Action BeforeUsing { get; }
    AbilityUsedEventArgs Args { get; }
}
