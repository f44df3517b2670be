using System;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the start does, with its own save folder.
public abstract class GameTest : IDisposable
{
    readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected string SaveFile { get { return Path.Combine(saves, "gameSave.dat"); } }

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saves);
        Restart();
    }

    protected static void Restart()
    {
        Engine.Reset();
        Play.Register();
    }

    protected static void Open(int scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static int[] Playing(SoundEngineAdapter m) { return new[] { m.hats, m.kick, m.snare, m.synth, m.bass, m.fx, m.perc }; }

    // Which of the seven instruments differ.
    protected static bool[] Changed(int[] before, int[] after) { return before.Zip(after, (a, b) => a != b).ToArray(); }

    protected static string Log(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { act(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public void Dispose()
    {
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }
}
