/*
 * On start, finds the scene's ClientContextManager, registers each GUID in this object's
 * Seat.ownerOf with it, then enables the scene's PlayerController.
 */
using UnityEngine;

public class LocalPlayer : MonoBehaviour {
    Seat seat;
    PlayerController playerController;
    ClientContextManager context;

    void Start() {
        // A missing context ends Start before any GUID is registered, and the controller is never
        // enabled.
        if (!gameObject.scene.GetComponentSingle(out context)) {
            Debug.LogError("Unable to find a ClientContextManager component in this gameobject's scene");
            return;
        }

        seat = GetComponent<Seat>();
        foreach (var ns in seat.ownerOf)
            context.RegisterPlayerOwned(ns.GUID);

        if (!gameObject.scene.GetComponentSingle(out playerController)) {
            Debug.LogError("Unable to find a PlayerController component in this gameobject's scene");
            return;
        }

        playerController.enabled = true;
    }
}
