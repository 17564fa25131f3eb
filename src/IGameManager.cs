/*
 * Contract for a manager that starts a game and raises GameOver.
 */
using System;
using UnityEngine;

public interface IGameManager {
    event Action<IGameManager, GameEventArgs> GameOver;

    void StartGame();
}
