/*
 * On start, registers each GUID in this object's Seat.ownerOf with the scene's
 * ClientContextManager, as LocalPlayer does, but enables no PlayerController.
 */
using UnityEngine;

public class RemotePlayer : MonoBehaviour {
    Seat seat;
    ClientContextManager context;

    void Start() {
        if (!gameObject.scene.GetComponentSingle(out context)) {
            Debug.LogError("Unable to find a ClientContextManager component in this gameobject's scene");
            return;
        }

        seat = GetComponent<Seat>();
        foreach (var ns in seat.ownerOf)
            context.RegisterPlayerOwned(ns.GUID);
    }
}
