using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts a scene as the host does, with PlayerPrefs in a fresh folder, and runs host commands.
/// </summary>
public static class TestGame
{
    public static void Start(string scene, int seed = 1)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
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
