/*
 * On start, indexes every active Rigidbody3D in this object's scene by its GUID and keeps those
 * GUIDs as the world-owned list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SimulationContextManager: MonoBehaviour {
    public Dictionary<string, Rigidbody3D> worldOwnedRigidbodiesByGUID;
    public List<string> worldOwnedGuids;

    void Start() {
        worldOwnedRigidbodiesByGUID = new Dictionary<string, Rigidbody3D>();
        var rootObjects = gameObject.scene.GetRootGameObjects();
        foreach (var rootObject in rootObjects) {
            var attachedRigidbodies = rootObject.GetComponentsInChildren<Rigidbody3D>();
            foreach (var rb3d in attachedRigidbodies) {
                if (!rb3d.gameObject.activeInHierarchy)
                    continue;
               
                // Add throws on a duplicate key, so two active rigidbodies sharing a GUID stop
                // Start partway.
                worldOwnedRigidbodiesByGUID.Add(rb3d.GUID, rb3d);
            }
        }

        worldOwnedGuids = worldOwnedRigidbodiesByGUID.Select(s => s.Key).ToList();
    }
}
