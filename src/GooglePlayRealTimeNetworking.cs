/*
 * Declares real-time multiplayer enums for room status, message reliability when sending and when
 * receiving, and participant status.
 */
using UnityEngine;

// from https://developers.google.com/games/services/android/realtimeMultiplayer#connecting_to_the_game_service_and_authenticating
public enum GP_RTM_RoomStatus {
    /// <summary>
    /// The variant default is -1, outside the room status range of 0 to 3.
    /// </summary>
    ROOM_VARIANT_DEFAULT = -1,
    ROOM_STATUS_INVITING = 0,
    ROOM_STATUS_AUTO_MATCHING = 1,
    ROOM_STATUS_CONNECTING = 2,
    ROOM_STATUS_ACTIVE = 3
}

// from https://developers.google.com/games/services/android/realtimeMultiplayer#sending_a_message
public enum GP_RTM_MessageType {
    /// <summary>
    /// This enum and GP_RTM_PackageType both use 0 for reliable and 1 for unreliable, so casting
    /// between them keeps the meaning.
    /// </summary>
    Reliable = 0,
    Unreliable = 1
}

// from https://developers.google.com/games/services/android/realtimeMultiplayer#receiving_events
public enum GP_RTM_PackageType {
    RELIABLE = 0,
    UNRELIABLE = 1
}

// from https://developers.google.com/games/services/android/realtimeMultiplayer#getting_information_about_participants
public enum GP_RTM_ParticipantStatus {
    /// <summary>
    /// Participant states run from 0 to 6 in declaration order, with 0 as the default value.
    /// </summary>
    STATUS_NOT_INVITED_YET = 0,
    STATUS_INVITED = 1,
    STATUS_JOINED = 2,
    STATUS_DECLINED = 3,
    STATUS_LEFT = 4,
    STATUS_FINISHED = 5,
    STATUS_UNRESPONSIVE = 6
}
