/*
 * Tests the scene search helpers, the message classes, NetSync GUIDs, the world-owned list and
 * SceneDebugger. Debugger puts the debugger in the Test scene, creates a Debug scene after it and
 * runs one frame, so buttons act on that newest Debug scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : SceneTest {
    [Fact]
    public void FindsComponentsUnderEveryRoot() {
        var root = new GameObject("Root");
        var child = new GameObject("Child");
        child.transform.SetParent(root.transform);
        var first = child.AddComponent<Seat>();
        var second = new GameObject("Other").AddComponent<Seat>();
        // SetParent took Child out of the root list, so the roots are Root then Other, and the
        // depth-first search reaches first before second.
        Assert.True(scene.GetComponentSingle(out Seat found));
        Assert.Same(first, found);
        Assert.True(scene.GetComponents(out List<Seat> all));
        Assert.Equal(new[] { first, second }, all);
    }

    [Fact]
    public void SkipsInactiveObjectsAndFindsNone() {
        var hidden = new GameObject("Hidden");
        hidden.AddComponent<Seat>();
        hidden.SetActive(false);
        // Inactive objects yield no components, so both helpers return false, with a null or empty
        // result.
        Assert.False(scene.GetComponentSingle(out Seat found));
        Assert.Null(found);
        Assert.False(scene.GetComponents(out List<Seat> all));
        Assert.Empty(all);
    }

    [Fact]
    public void MessagesPrintFormattedAtTheirLevel() {
        new Error("{0} failed", "load").Print();
        new Warning("{0} late", 2).Print();
        new Log("{{tick}} {0}", 3).Print();
        // Doubled braces are escapes in composite formatting, so {{tick}} prints as {tick};
        // carriage returns are stripped so the check holds with either newline style.
        Assert.Equal("Error: load failed\nWarning: 2 late\n{tick} 3\n", log.ToString().Replace("\r", ""));
    }

    [Fact]
    public void AddedComponentsGetDistinctGuids() {
        var first = new GameObject("A").AddComponent<NetSync>();
        var second = new GameObject("B").AddComponent<Rigidbody3D>();
        Assert.False(string.IsNullOrEmpty(first.GUID));
        Assert.NotEqual(first.GUID, second.GUID);
    }

    [Fact]
    public void ListsActiveBodiesAsWorldOwned() {
        var manager = new GameObject("Context").AddComponent<SimulationContextManager>();
        var body = new GameObject("Body").AddComponent<Rigidbody3D>();
        var stored = new GameObject("Stored");
        stored.AddComponent<Rigidbody3D>();
        stored.SetActive(false);
        Engine.RunFrame();
        Assert.Equal(new[] { body.GUID }, manager.worldOwnedGuids);
    }

    [Fact]
    public void TwoBodiesWithOneGuidMakeStartThrow() {
        new GameObject("Context").AddComponent<SimulationContextManager>();
        var first = new GameObject("A").AddComponent<Rigidbody3D>();
        // Send invokes Start with DoNotWrapExceptions, so the ArgumentException reaches RunFrame's
        // caller unwrapped.
        new GameObject("B").AddComponent<Rigidbody3D>().GUID = first.GUID;
        Assert.Throws<ArgumentException>(Engine.RunFrame);
    }

    SceneDebugger Debugger(out Scene debug, bool loaded = true) {
        var debugger = new GameObject("Debugger").AddComponent<SceneDebugger>();
        // The scene is known by the name Debug, and the lookup takes the last scene with that
        // name, so Debug scenes from earlier tests are passed over.
        debugger.sceneObject = new UnityEngine.Object { name = "Debug" };
        debug = SceneManager.CreateScene("Debug");
        if (!loaded) SceneManager.UnloadSceneAsync(debug.buildIndex);
        Engine.RunFrame();
        return debugger;
    }

    [Fact]
    public void DebuggerUnloadsAndLoadsTheNamedScene() {
        var debugger = Debugger(out var debug);
        debugger.Unload();
        Assert.False(debug.isLoaded);
        debugger.Load();
        Assert.True(debug.isLoaded);
    }

    [Fact]
    public void DebuggerFindsItsSceneBeforeItIsLoaded() {
        // The build index lookup searches every created scene, loaded or not.
        Debugger(out var debug, loaded: false).Load();
        Assert.True(debug.isLoaded);
    }

    [Fact]
    public void RepeatedDebuggerButtonsChangeNothing() {
        var debugger = Debugger(out var debug);
        debugger.Load();
        Assert.True(debug.isLoaded);
        debugger.Unload();
        // SceneManager throws on loading a loaded scene or unloading an unloaded one, so the test
        // passes only if such repeats are skipped.
        debugger.Unload();
        Assert.False(debug.isLoaded);
    }
}
