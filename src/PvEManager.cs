/*
 * Runs a human-versus-bot match. StartGame builds two fields from the first and last mission field
 * configs and gives each player its own field and the other's as target. _currentPlayer first
 * counts players through setup: each Player_Ready call wires the next player's events and asks it
 * to prepare. Once both are ready, it shows and locks the fields. The same counter, wrapped modulo
 * the player count, then alternates shots until one field has no ships left. At that point it
 * records the winner and stars and raises GameOver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PvEManager : IGameManager
{
    public TilesData tilesData;
    /// <summary>
    /// Static, so the result stays readable after the match ends.
    /// </summary>
    public static string _winner;

    public static int stars;
    private int _currentPlayer;

    private List<IPlayer> players;

    public event Action<IGameManager, GameEventArgs> GameOver;
    public event Action NextTurn;

    public void StartGame()
    {
        _currentPlayer = 0;
        IEnumerable<FieldConfig> fieldConfigs = MissionFactory.Current.FieldConfigs;
        Pair<Field, Field> fields = new Pair<Field, Field>(Field.Create(fieldConfigs.First()), Field.Create(fieldConfigs.Last()));

        players = new List<IPlayer> { new HumanPlayer(fields.Left, fields.Right), Bot.Parse(MissionFactory.Current.Difficulty, fields.Right, fields.Left) };
        foreach (IPlayer player in players)
        {
            player.SelfField.Visible(false);
        }

        // The first call, with the counter at 0, starts the human's preparation. Later calls
        // arrive through ReadyToPlay.
        Player_Ready();
    }

    private void Player_Ready()
    {
        if (AllPlayersInitialized())
        {
            ShowPlayers();
            LockFields();
            // The counter is 2 here, so NextPlayer wraps it to 0 and the human shoots first.
            Player_Finished();
        }
        else
            InitNextPlayer();
    }

    private bool AllPlayersInitialized()
    {
        // True only after InitNextPlayer has run once per player.
        return _currentPlayer == players.Count;
    }

    private void ShowPlayers()
    {
        players.ForEach(pl =>
        {
            pl.SelfField.Visible(true);
            if (pl is HumanPlayer)
            {
                pl.ShowShips();
            }
        });
    }

    private void LockFields()
    {
        Vector3[] positionsV = new[] { new Vector3(-6.75f, 1.48f), new Vector3(1.66f, 1.48f) };
        for (int i = 0; i < players.Count; i++)
        {
            IPlayer player = players[i];
            // Only the bot's field is locked with true.
            player.SelfField.Lock(player is Bot);
            player.SelfField.PositionV(positionsV[i]);

            if (player is HumanPlayer)
            {
                foreach (Ship Ship in player.SelfField.Ships)
                {
                    var cannonHandler = Ship.GetComponent<CannonHandler>();
                    if (cannonHandler != null)
                    {
                        // Turns the human ships' cannons far to the right, the side where the bot
                        // field is placed.
                        cannonHandler.RotateCannonsTo(new Vector3(100, -1));
                    }
                }
            }
        }
    }

    private void InitNextPlayer()
    {
        players[_currentPlayer].ReadyToPlay += Player_Ready;
        players[_currentPlayer].FinishedTurn += Player_Finished;
        // Post-increment wires and prepares the current player, then advances the counter.
        players[_currentPlayer++].PrepeareToFight();
    }

    private void Player_Finished()
    {
        // Checks for a finished match after every turn, before the next shot.
        if (!AnyFieldWithoutShips())
            NextPlayer().MakeShot();
        else
            OnGameOver();
    }

    private IPlayer NextPlayer()
    {
        // With 2 players, counter 1 stays 1, so the bot is returned and the counter becomes 2. At
        // 2 it wraps to 0.
        _currentPlayer %= players.Count;
        return players[_currentPlayer++];
    }

    private bool AnyFieldWithoutShips()
    {
        // The human field is checked first, so if both are empty the bot wins.
        if (players[0].SelfField.IsEverybodyDead)
        {
            _winner = "bot";
            stars = 0;
            return true;
        }
        if (players[1].SelfField.IsEverybodyDead)
        {
            _winner = "player";
            // Stars come from the human ships still alive: 6 or more gives 3, 3 to 5 gives 2, 1 or
            // 2 gives 1.
            if (players[0].SelfField.Ships.Count(s => s.Health.Alive) >= 6)
            {
                stars = 3;
            }
            else if (players[0].SelfField.Ships.Count(s => s.Health.Alive) >= 3 && players[0].SelfField.Ships.Count(s => s.Health.Alive) <= 5)
            {
                stars = 2;
            }
            else if (players[0].SelfField.Ships.Count(s => s.Health.Alive) < 3 && players[0].SelfField.Ships.Count(s => s.Health.Alive) > 0)
            {
                stars = 1;
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private void OnNextTurn()
    {
        if (NextTurn != null)
            NextTurn();
    }

    private void OnGameOver()
    {
        // Reveals every ship, including the bot's.
        foreach (IPlayer player in players)
            player.ShowShips();

        if (GameOver != null)
            GameOver(this, new GameEventArgs("My congratulations"));
    }
}
