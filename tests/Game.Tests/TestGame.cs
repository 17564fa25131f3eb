using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts a scene as the host does, with no PlayerPrefs saved yet, and runs host commands.
/// </summary>
public static class TestGame
{
    public static void Start(string scene, int seed = 1)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs");
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
        Directory.CreateDirectory(prefs);
        File.Delete(Path.Combine(prefs, "PlayerPrefs.json"));
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        // The game's statics as a fresh start of the program has them.
        InGameController.gameMode = InGameController.gameOverMode = false;
        InGameController.permissionCollider = true;
        InGameLocalisation.textSkill = false;
        SoundScript._voiceOnOff = Vibration._vibroOnOff = true;
        RateGamePlusLocalisation.onetimeCheck = true;
        Level.currLevel = 0;
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    public static T Find<T>(string name) where T : Component
    {
        return Engine.SceneObjects.Where(go => go.name == name).Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    public static T[] FindAll<T>(string name) where T : Component
    {
        return Engine.SceneObjects.Where(go => go.name == name).Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    public static T Find<T>() where T : Component
    {
        return Engine.SceneObjects.Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    public static bool Active(string name)
    {
        return Engine.SceneObjects.Any(go => go.name == name && go.activeInHierarchy);
    }

    /// <summary>Runs the action with the system's language set to the culture given.</summary>
    public static void InCulture(string culture, Action action)
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try { action(); }
        finally { CultureInfo.CurrentUICulture = before; }
    }
}

/// <summary>
/// A quick game as a player reaches it: the menu, a difficulty, a mode, then the placement.
/// </summary>
public static class TestMatch
{
    public static void Placement(string difficulty = "Easy", string mode = "Classic")
    {
        TestGame.Start("MainScene");
        // Auto-placement refuses a second press within half a second, even from an earlier game.
        TestGame.Run("press FastGame", "press " + difficulty, "press " + mode, "wait 0.5");
    }

    public static void Started(string difficulty = "Easy", string mode = "Classic")
    {
        Placement(difficulty, mode);
        TestGame.Run("press Auto", "press Play");
    }

    public static Field PlayerField { get { return Fields().First(f => f.transform.position.x < 0); } }

    public static Field EnemyField { get { return Fields().First(f => f.transform.position.x > 0); } }

    public static Field[] Fields()
    {
        return Engine.SceneObjects.Select(go => go.GetComponent<Field>()).Where(f => f != null && f.Grid != null).ToArray();
    }

    public static void Click(Field field, Point p, float wait = 0)
    {
        Vector3 v = field.PointToCell(p).transform.position;
        TestGame.Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", v.x, v.y));
        if (wait > 0)
            TestGame.Run(string.Format(CultureInfo.InvariantCulture, "wait {0}", wait));
    }

    public static string Drag(Vector3 from, Vector3 to)
    {
        return string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", from.x, from.y, to.x, to.y);
    }

    public static Ship DockShip(string name)
    {
        return Level.Dock.Ships.First(s => s.Name == name && !s.IsOnField);
    }

    /// <summary>Marks of a type shown on a cell.</summary>
    public static int MarksOn(Field field, Point p, MarkType type)
    {
        Vector3 v = field.PointToCell(p).transform.position;
        return Engine.SceneObjects
            .Select(go => go.GetComponent<Mark>())
            .Count(m => m != null && m.gameObject.activeInHierarchy && m.Type == type
                && m.transform.position.x == v.x && m.transform.position.y == v.y);
    }

    /// <summary>Clicks every cell of the enemy's ships: each a hit, so the turn never passes.</summary>
    public static void SinkEnemyFleet()
    {
        foreach (Ship ship in EnemyField.Ships.ToList())
            for (int i = 0; i < ship.BodyLength; i++)
                Click(EnemyField, ship.NthBodyPoint(i));
        TestGame.Run("wait 0.1");
    }

    /// <summary>Sinks the player's fleet, then misses, so the bot has won.</summary>
    public static void Lose()
    {
        foreach (Ship ship in PlayerField.Ships)
            ship.Health.Injure(ship.BodyLength);
        Point water = Point.PointsBetween(new Point(0, 0), new Point(9, 9)).First(p => !EnemyField.PointToCell(p).HasShip);
        Click(EnemyField, water, 0.1f);
    }

    public static int Said(string line)
    {
        return Engine.Lines.Count(l => l == line);
    }
}
