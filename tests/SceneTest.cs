using System;
using System.IO;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a scene through the start's own builders, with PlayerPrefs emptied, and runs its first
// frame; commands go through the start's command loop. What the game prints is kept in Output.
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest(string scene = "game")
    {
        Scenes.Setup();
        Host.Reset();
        UnityEngine.Random.InitState(1);
        Console.SetOut(Output);
        Host.LoadScene(scene);
        Host.Frame();
    }

    protected static GameController Gc { get { return GameController.Instance; } }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands) Program.Execute(c);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Equal(0, Host.Exceptions);
    }
}
