/*
 * Tests how the player is set up and how it moves. Player builds a parent with a Seat that owns
 * the body's Rigidbody3D, puts a disabled PlayerController on the body and adds the chosen player
 * component. Floor adds a box on a chosen layer. Held keys are expected to move the body by fixed
 * steps per frame, relative to the map-layer floor.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest {
    /// <summary>
    /// Only floor boxes on this layer pass the controllers' mask 1 &lt;&lt; 8, which is 256.
    /// </summary>
    const int mapLayer = 8;
    const float floorTop = 1;
    // A quarter turn about y: forward is +x and right is -z.
    static readonly Vector3 forward = new Vector3(1, 0, 0), right = new Vector3(0, 0, -1);

    PlayerController Player<T>(out NetSync owned) where T : Component, new() {
        var player = new GameObject("Player");
        var body = new GameObject("Body");
        body.transform.SetParent(player.transform);
        body.transform.position = new Vector3(0, 3, 0);
        body.transform.rotation = new Quaternion(0, 0.70710678f, 0, 0.70710678f);
        owned = body.AddComponent<Rigidbody3D>();
        player.AddComponent<Seat>().ownerOf.Add(owned);
        var controller = body.AddComponent<PlayerController>();
        // Left disabled so it neither starts nor moves until a player component turns it on; the
        // tests expect only LocalPlayer to do so.
        controller.enabled = false;
        controller.Target = body.AddComponent<Rigidbody>();
        controller.MapLayerMask = 1 << mapLayer;
        player.AddComponent<T>();
        return controller;
    }

    GameObject Floor(int layer = mapLayer) {
        var floor = new GameObject("Floor") { layer = layer };
        // The box is 1 tall, so centring it 0.5 below floorTop puts its top face exactly at
        // floorTop.
        floor.transform.position = new Vector3(0, floorTop - 0.5f, 0);
        floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        return floor;
    }

    static void Near(Vector3 expected, Vector3 actual) {
        Assert.Equal(expected.x, actual.x, 0.001);
        Assert.Equal(expected.y, actual.y, 0.001);
        Assert.Equal(expected.z, actual.z, 0.001);
    }

    [Fact]
    public void LocalPlayerRegistersItsSeatAndEnablesTheController() {
        var context = new GameObject("Context").AddComponent<ClientContextManager>();
        var controller = Player<LocalPlayer>(out var owned);
        Engine.RunFrame();
        Assert.Equal(new[] { owned.GUID }, context.playerOwnedGuids);
        Assert.True(controller.enabled);
    }

    [Fact]
    public void LocalPlayerWithoutContextLogsAndLeavesTheControllerOff() {
        // No context object exists, so the test expects an error in the captured log and the
        // controller still off.
        var controller = Player<LocalPlayer>(out _);
        Engine.RunFrame();
        Assert.Contains("Error: Unable to find a ClientContextManager", log.ToString());
        Assert.False(controller.enabled);
    }

    [Fact]
    public void LocalPlayerWithoutControllerStillRegisters() {
        var context = new GameObject("Context").AddComponent<ClientContextManager>();
        var player = new GameObject("Player");
        // The NetSync sits on the player object and there is no PlayerController, yet registration
        // is still expected.
        var owned = player.AddComponent<NetSync>();
        player.AddComponent<Seat>().ownerOf.Add(owned);
        player.AddComponent<LocalPlayer>();
        Engine.RunFrame();
        Assert.Equal(new[] { owned.GUID }, context.playerOwnedGuids);
        Assert.Contains("Error: Unable to find a PlayerController", log.ToString());
    }

    [Fact]
    public void RemotePlayerRegistersItsSeatOnly() {
        var context = new GameObject("Context").AddComponent<ClientContextManager>();
        var controller = Player<RemotePlayer>(out var owned);
        Engine.RunFrame();
        Assert.Equal(new[] { owned.GUID }, context.playerOwnedGuids);
        Assert.False(controller.enabled);
    }

    /// <summary>A local player's body, its controller enabled by a first frame.</summary>
    Rigidbody Body() {
        // The context must exist before the first frame, or LocalPlayer leaves the controller off.
        new GameObject("Context").AddComponent<ClientContextManager>();
        var body = Player<LocalPlayer>(out _).Target;
        Engine.RunFrame();
        return body;
    }

    [Fact]
    public void ForwardKeyMovesAlongForwardAtFloorPlusHeight() {
        Floor();
        var body = Body();
        // The first frame already moves the body from y = 3 to floorTop + 1.5 = 2.5.
        Near(new Vector3(0, floorTop + 1.5f, 0), body.position);
        Input.SetKey(KeyCode.W, true);
        // The first frame with W held is not measured; each later frame adds 0.05 along forward,
        // so two frames add 0.1 along +x.
        Engine.RunFrame();
        var from = body.position;
        Frames(2);
        Near(from + forward * 0.1f, body.position);
    }

    [Fact]
    public void OtherKeysMoveBackwardLeftAndRight() {
        Floor();
        var body = Body();
        foreach (var (key, step) in new[] { (KeyCode.S, -forward), (KeyCode.A, -right), (KeyCode.D, right) }) {
            Input.SetKey(key, true);
            Engine.RunFrame();
            var from = body.position;
            Engine.RunFrame();
            Input.SetKey(key, false);
            // One measured frame per key: S steps 0.05 along -x, A along +z and D along -z.
            Near(from + step * 0.05f, body.position);
        }
    }

    [Fact]
    public void HeightChangesByStepsWithinItsLimits() {
        Floor();
        var body = Body();
        foreach (var (key, step, limit) in new[] { (KeyCode.LeftControl, -0.02f, 0.2f), (KeyCode.Space, 0.02f, 1.5f) }) {
            Input.SetKey(key, true);
            Frames(2);
            var from = body.position.y;
            Engine.RunFrame();
            Assert.Equal(from + step, body.position.y, 0.001);
            Frames(100);
            var stopped = body.position.y;
            // From 2.5, crouching to floorTop + 0.2 takes 65 steps of 0.02 and rising back takes
            // 65 more, both within 100 frames; the tolerance covers a stop up to a step from the
            // limit.
            Assert.Equal(floorTop + limit, stopped, 0.05);
            Engine.RunFrame();
            Assert.Equal(stopped, body.position.y);
            Input.SetKey(key, false);
        }
    }

    [Fact]
    public void FloorIsOnTheMapLayerAndItsLastHeightStays() {
        // Layer 9 is outside the mask 1 << 8, so the raycast ignores this box and the test expects
        // y = 1.5 rather than 2.5.
        Floor(mapLayer + 1);
        var body = Body();
        Assert.Equal(1.5f, body.position.y, 0.001);
        var floor = Floor();
        Engine.RunFrame();
        Assert.Equal(floorTop + 1.5f, body.position.y, 0.001);
        // The raycast skips an inactive floor, yet the test expects the last height, 2.5, to be
        // kept.
        floor.SetActive(false);
        Frames(2);
        Assert.Equal(floorTop + 1.5f, body.position.y, 0.001);
    }
}
