/*
 * Collects the GUIDs registered as player-owned, in call order, keeping duplicates; nothing here
 * removes them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientContextManager : MonoBehaviour {
    public List<string> playerOwnedGuids = new List<string>();

    public void RegisterPlayerOwned(string guid) {
        playerOwnedGuids.Add(guid);
    }
}
