/*
 * Connection states numbered 0 to 3, running from unconfigured through disconnected and connecting
 * to connected.
 */
using UnityEngine;

public enum GPConnectionState {
    STATE_UNCONFIGURED = 0,
    STATE_DISCONNECTED = 1,
    STATE_CONNECTING = 2,
    STATE_CONNECTED = 3
}
