/// <summary>
/// Serializable set of connection-phase flags; nothing here keeps them mutually exclusive.
/// </summary>
[System.Serializable]
public class ClientState {
    public bool Connecting;
    public bool Connected;

    public bool Disconnecting;
    public bool Disconnected;
}
