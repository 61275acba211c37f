/*
 * All tests share the engine's static state (scenes, held keys and console output), so the
 * assembly runs them one at a time, and this base class resets that state around each test.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its own scene, with the earlier tests' scenes unloaded, no key held
/// and the log captured.</summary>
public abstract class SceneTest : IDisposable {
    protected readonly Scene scene;
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest() {
        // Past the last scene, GetSceneByBuildIndex returns a new Scene with index -1, which ends
        // the loop; only loaded scenes are unloaded, because unloading an unloaded one throws.
        for (var i = 0; SceneManager.GetSceneByBuildIndex(i).buildIndex == i; i++)
            if (SceneManager.GetSceneByBuildIndex(i).isLoaded)
                SceneManager.UnloadSceneAsync(i);
        scene = SceneManager.CreateScene("Test");
        Console.SetOut(log);
    }

    public void Dispose() {
        Console.SetOut(console);
        foreach (var key in Enum.GetValues<KeyCode>())
            Input.SetKey(key, false);
    }

    protected static void Frames(int count) {
        for (var i = 0; i < count; i++)
            Engine.RunFrame();
    }
}
