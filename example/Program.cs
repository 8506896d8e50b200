// The example program: does the engine's part for the game's scripts on the stand-in engine. It registers the
// placeholder assets, the levels and the scenes, starts at Start_animation, then runs commands (one a line, from
// the file given as argument or from standard input) with frames in between, printing the state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public const float FrameTime = 0.02f;

    public static int Main(string[] args)
    {
        Boot();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        for (string line; (line = input.ReadLine()) != null;)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Run(line));
        }
        return 0;
    }

    /// <summary>A new world: assets, levels and scenes registered, Start_animation loaded and its first frame run.</summary>
    public static void Boot(string dataPath = null)
    {
        Engine.Reset();
        if (dataPath != null) Engine.PersistentDataPath = dataPath;
        Assets.Register();
        Levels.Register(Levels.Folder);
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Start_animation");
        Wait(FrameTime);
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Engine.Step(FrameTime);
    }

    /// <summary>The screen point of a board cell (roll, index, height).</summary>
    public static Vector2 CellOnScreen(int roll, int index, int height)
    {
        return Camera.main.WorldToScreenPoint(gameModel.instance.findMapV3PosToWorldPos(new mapV3Pos(roll, index, height)));
    }

    /// <summary>Runs one command and returns the state line after it.</summary>
    public static string Run(string line)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        int Int(int i) => int.Parse(w[i]);
        switch (w[0])
        {
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "press":
            case "drag":
            case "release":
                Engine.SetMouse(CellOnScreen(Int(1), Int(2), Int(3)), w[0] != "release");
                Wait(FrameTime);
                break;
            case "pointer":
                Engine.SetMouse(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)), w[3] != "up");
                Wait(FrameTime);
                break;
            case "turn":
                Turn(Int(1), float.Parse(w[2], CultureInfo.InvariantCulture));
                break;
            case "key":
                Engine.PressKey(w[1][0]);
                Wait(FrameTime);
                break;
            case "click":
                Click(w[1], w.Skip(2).ToArray());
                Wait(FrameTime);
                break;
            case "set":
                Assets.Set(Live(w[1]), w[2], w[3]);
                break;
            case "show":
                break;
            default:
                throw new ArgumentException("unknown command: " + line);
        }
        return State();
    }

    /// <summary>Presses a cell of ring roll that the piece does not stand on, drags it around the screen centre, releases.</summary>
    static void Turn(int roll, float degrees)
    {
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        int count = mapdata.instance.allBlockList[roll].blockList.Count;
        mapV3Pos player = gameModel.instance.playerCurPos;
        int index = Enumerable.Range(0, count).Where(i => roll != player.Roll || i != player.Index)
            .OrderBy(i => CellOnScreen(roll, i, 0).y).First();
        Vector2 start = CellOnScreen(roll, index, 0) - centre;
        Vector2 At(float a) => centre + new Vector2(start.x * Mathf.Cos(a) - start.y * Mathf.Sin(a), start.x * Mathf.Sin(a) + start.y * Mathf.Cos(a));
        Engine.SetMouse(centre + start, true);
        Wait(FrameTime);
        const int steps = 12;
        for (int s = 1; s <= steps + 1; s++)
        {
            Engine.SetMouse(At(-degrees * Mathf.Min(s, steps) / steps * Mathf.Deg2Rad), s <= steps);
            Wait(FrameTime);
        }
    }

    /// <summary>A button press: calls the public method of the live component, as a button's OnClick does; an argument
    /// of a type the command cannot give (such as PointerEventData) is passed as null.</summary>
    public static void Click(string target, string[] args)
    {
        string typeName = target.Substring(0, target.LastIndexOf('.'));
        string methodName = target.Substring(typeName.Length + 1);
        UnityEngine.Object component = Live(typeName);
        MethodInfo method = component.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        object Value(ParameterInfo p, int i) { object v = Assets.Parse(args[i], p.ParameterType); return p.ParameterType.IsInstanceOfType(v) ? v : null; }
        object[] values = method.GetParameters().Select(Value).ToArray();
        method.Invoke(component, values);
        // A UI button named after this call is the one pressed: its Animation transition sets "Pressed" on its Animator.
        string call = string.Join(" ", new[] { target }.Concat(args));
        foreach (GameObject button in GameObject.FindGameObjectsWithTag("uiButton"))
            if (button.name == call && button.GetComponent<UnityEngine.UI.Button>()) button.GetComponent<Animator>().SetTrigger("Pressed");
    }

    /// <summary>The live component of the game's type of that name.</summary>
    static UnityEngine.Object Live(string typeName)
    {
        Type type = typeof(gameController).Assembly.GetType(typeName) ?? throw new ArgumentException("no component " + typeName);
        return UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no live " + typeName);
    }

    public static string State()
    {
        string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        gameModel model = gameModel.instance;
        if (!model || scene != "gameScene") return "scene " + scene;
        return string.Format("scene {0} status {1} result {2} player {3} rounds {4} keys {5}/{6} marked {7} steps {8}",
            scene, model.gameStatus, model.gameResult, (string)model.playerCurPos, model.rounds, model.curGetKeys, model.requestKeys,
            model.markedPosList.Count, model.curStepCount);
    }
}
