/*
 * Stores an identifier generated when the component is added or reset in the editor.
 */
using UnityEngine;

public class NetSync : MonoBehaviour
{
	public string GUID;

	void Reset()
	{
		GUID = Netcode.GUID.Gen();
	}
	
	void Start() {
	}
}
