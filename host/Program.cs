// The start: does Unity's part for the game's scripts. It registers the scene builders, loads the
// first scene, then reads commands from standard input and runs the frames between them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "SplashScene");
        Engine.Frame();
        Console.Write(Show.Scene());

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// Runs one command, then a frame:
    /// click X Y | drag X1 Y1 X2 Y2 | press NAME [LABEL] | type NAME TEXT | key KEY | wait SECONDS | show
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;

        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "click":
                Engine.PointerDown(new Vector3(number(1), number(2)));
                Engine.Frame();
                Engine.PointerUp();
                break;
            case "drag":
                var from = new Vector3(number(1), number(2));
                var to = new Vector3(number(3), number(4));
                Engine.PointerDown(from);
                Engine.Frame();
                for (int step = 1; step <= 5; step++)
                {
                    Engine.PointerMove(from + (to - from) * (step / 5f));
                    Engine.Frame();
                }
                Engine.PointerUp();
                break;
            case "press":
                Press(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "type":
                Text field = Find<Text>(words[1]);
                if (field == null)
                    Console.WriteLine("no active text " + words[1]);
                else
                    field.text = string.Join(" ", words.Skip(2));
                break;
            case "key":
                Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "wait":
                for (float t = 0; t < number(1); t += Engine.FrameTime)
                    Engine.Frame();
                return;
            case "show":
                Console.Write(Show.Scene());
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        // A scene loaded at the end of the frame gets its first frame too, so its Start has run.
        if (Engine.Frame())
            Engine.Frame();
    }

    /// <summary>
    /// Invokes the active Button of that name; where several share it, the one whose label says LABEL.
    /// </summary>
    private static void Press(string name, string label)
    {
        Button button = Engine.SceneObjects
            .Where(go => go.name == name && go.activeInHierarchy)
            .Select(go => go.GetComponent<Button>())
            .FirstOrDefault(b => b != null && (label == null || b.GetComponentInChildren<Text>().text == label));
        if (button == null)
            Console.WriteLine("no active button " + name);
        else
            button.onClick.Invoke();
    }

    private static T Find<T>(string name) where T : Component
    {
        return Engine.SceneObjects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
    }
}
