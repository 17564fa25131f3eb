/*
 * Contract for a player with a field, readiness and turn events.
 */
using System;
using UnityEngine;

public interface IPlayer {
    Field SelfField { get; }

    event Action ReadyToPlay;
    event Action FinishedTurn;
    
    void MakeShot();
    void ShowShips();
    void PrepeareToFight();
}
