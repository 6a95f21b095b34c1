/*
 * Base class for all the tests. The constructor points Unity's persistent data path at a new
 * temporary folder, resets the engine, starts on the Main scene, clears the static filter
 * callbacks and captures console output in `log`. Dispose restores the console. Tests run one at a
 * time because of this shared static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh scene, with its own folder for saved preferences.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected EngineTest()
    {
        string dir = Path.Combine(Path.GetTempPath(), "card-tests-" + Guid.NewGuid().ToString("N"));
        // The path is set before Reset so the reset engine reads preferences from the new folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        EngineHost.Reset();
        SceneManager.GetInstance().CurSceneCmd = Scenes.Main;
        MiniBoxCardFilter.onBeforFilterResult = null;
        MiniBoxCardFilter.onFilterResult = null;
        Console.SetOut(log);
    }

    public virtual void Dispose()
    {
        Console.SetOut(stdout);
    }
}
