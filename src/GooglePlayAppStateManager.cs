/*
 * Holds the status codes returned by app state operations, and the integer slot numbers 0 to 3 for
 * cloud state.
 */
using UnityEngine;

public enum GP_AppStateStatusCodes {

    STATUS_OK = 0,
    STATUS_INTERNAL_ERROR = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_NETWORK_ERROR_STALE_DATA = 3,
    STATUS_NETWORK_ERROR_NO_DATA = 4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
    STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
    STATUS_DEVELOPER_ERROR = 7,
    /// <summary>
    /// The codes are not contiguous: 8 to 13 are unused, and the write and key errors start at
    /// 2000.
    /// </summary>
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003,
}

/// <summary>
/// Plain int constants rather than an enum, so a slot can be passed to an int parameter without a
/// cast.
/// </summary>
public static class GoogleCloudSlot {
    public const int SLOT_0 = 0;
    public const int SLOT_1 = 1;
    public const int SLOT_2 = 2;
    public const int SLOT_3 = 3;
}
