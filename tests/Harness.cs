// Joins the tests to the game as the example program does: a new world from its builders, its levels and its
// commands, with the save in a fresh folder.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    /// <summary>Starts the example program's world at Start_animation with an empty save.</summary>
    public static void Boot()
    {
        // saveLoadManager keeps the save's path from its first use, so one folder serves the whole run.
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId);
        Directory.CreateDirectory(data);
        File.Delete(Path.Combine(data, "playerData.txt"));
        Program.Boot(data);
    }

    /// <summary>Runs commands, one a line, as the example program does; returns the last state line.</summary>
    public static string Run(string commands)
    {
        string state = null;
        foreach (string line in commands.Split('\n'))
            if (line.Trim().Length > 0) state = Program.Run(line);
        return state;
    }

    /// <summary>The level's index in mapDataBase: the example's level files in name order.</summary>
    public static int LevelIndex(string name)
    {
        return System.Array.IndexOf(System.Array.ConvertAll(Resources.LoadAll<GameObject>("Prefabs/levels/"), l => l.name), name);
    }

    /// <summary>From the start screen through the loading screen and level select into the named level, until the player's round.</summary>
    public static void EnterLevel(string name)
    {
        Boot();
        int level = LevelIndex(name);
        Run("wait 0.5\nclick StartScript.ToMenu\nwait 3\nset playerSetting playerSaveGameData.maxLevel " + level + "\nclick temporaryLevelSelectScript.temporaryLevel " + level + "\nwait 1.5\nclick temporaryLevelSelectScript.pressCharactorToLevel");
        WaitFor(() => gameModel.instance && gameModel.instance.gameStatus == gameModel.GameStatus.playerRound);
    }

    public static void WaitFor(System.Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++) Program.Wait(Program.FrameTime);
        Assert.True(done());
    }

    public static string SavePath => Path.Combine(Application.persistentDataPath, "playerData.txt");

    /// <summary>What the game prints while run runs.</summary>
    public static string Output(System.Action run)
    {
        TextWriter console = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            run();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>A pick-up move from (roll, index, height) to (toRoll, toIndex, toHeight), then a wait.</summary>
    public static string MoveCommands(int roll, int index, int height, int toRoll, int toIndex, int toHeight, float wait = 2)
    {
        return $"press {roll} {index} {height}\ndrag {roll} {index} {height}\ndrag {toRoll} {toIndex} {toHeight}\nwait 0.1\nrelease {toRoll} {toIndex} {toHeight}\nwait {wait}";
    }
}
