/*
 * Lists the NetSync objects one player owns; the player components register their GUIDs with the
 * client context.
 */
using System.Collections.Generic;
using UnityEngine;

public class Seat : MonoBehaviour {
    public List<NetSync> ownerOf = new List<NetSync>();
}
