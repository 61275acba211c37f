// Does the engine's part: builds the scenes as a Unity project would author them, then runs frames.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Layer 8 marks the floor; the controller's mask 1 << 8 = 256 lets its raycast hit only boxes on
// that layer.
const int mapLayer = 8;
SceneManager.CreateScene("Main");
var context = new GameObject("Context");
var client = context.AddComponent<ClientContextManager>();
var simulation = context.AddComponent<SimulationContextManager>();

// A box 1 tall centred at y 1.5 has its top at 2, so by the player tests the body should settle
// 1.5 higher, at 3.5.
var floor = new GameObject("Floor") { layer = mapLayer };
floor.transform.position = new Vector3(0, 1.5f, 0);
floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

new GameObject("Crate").AddComponent<Rigidbody3D>();
var storedCrate = new GameObject("Stored crate");
storedCrate.AddComponent<Rigidbody3D>();
// Inactive, so scene searches skip it and it stays out of the world-owned list.
storedCrate.SetActive(false);

var local = new GameObject("Local player");
var localBody = new GameObject("Body");
localBody.transform.SetParent(local.transform);
localBody.transform.position = new Vector3(0, 3.5f, 0);
var controller = localBody.AddComponent<PlayerController>();
// Disabled so it neither starts nor runs until LocalPlayer enables it on the first frame.
controller.enabled = false;
controller.Target = localBody.AddComponent<Rigidbody>();
controller.MapLayerMask = 1 << mapLayer;
local.AddComponent<Seat>().ownerOf.Add(localBody.AddComponent<Rigidbody3D>());
local.AddComponent<LocalPlayer>();

var remote = new GameObject("Remote player");
var remoteBody = new GameObject("Body");
remoteBody.transform.SetParent(remote.transform);
remote.AddComponent<Seat>().ownerOf.Add(remoteBody.AddComponent<Rigidbody3D>());
remote.AddComponent<RemotePlayer>();

var debugger = new GameObject("Scene debugger").AddComponent<SceneDebugger>();
debugger.sceneObject = new UnityEngine.Object { name = "Debug" };
// This gets build index 1, which the final loop checks; it also becomes the active scene, so the
// overlay below lands in it.
SceneManager.CreateScene("Debug");
new GameObject("Debug overlay");

Engine.RunFrame();
Console.WriteLine("Player-owned: " + string.Join(", ", client.playerOwnedGuids));
Console.WriteLine("World-owned: " + string.Join(", ", simulation.worldOwnedGuids));
Console.WriteLine("Body at start: " + controller.Target.position);
foreach (var key in new[] { KeyCode.W, KeyCode.LeftControl, KeyCode.Space }) {
    Input.SetKey(key, true);
    // 80 frames cover the 65 steps of 0.02 needed to move between heights 1.5 and 0.2 above the
    // floor.
    for (var i = 0; i < 80; i++)
        Engine.RunFrame();
    Input.SetKey(key, false);
    Console.WriteLine($"Body after {key}: {controller.Target.position}");
}

// The second Unload meets an already unloaded scene; by the scene tests the expected printout is
// False, False, then True.
foreach (var (button, press) in new (string, Action)[] { ("Unload", debugger.Unload), ("Unload", debugger.Unload), ("Load", debugger.Load) }) {
    press();
    Console.WriteLine($"{button}: Debug loaded {SceneManager.GetSceneByBuildIndex(1).isLoaded}");
}
