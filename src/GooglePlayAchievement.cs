/*
 * Declares two achievement enums: the type, standard or incremental, and the visibility state.
 */
using UnityEngine;

// from https://developers.google.com/games/services/android/achievements#types_of_achievements
public enum GPAchievementType {
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL = 1
}

// from https://developers.google.com/games/services/android/achievements#achievement_lifecycle
public enum GPAchievementState {
    /// <summary>
    /// Unlocked is 0, so a default-valued state reads as unlocked rather than hidden.
    /// </summary>
    STATE_UNLOCKED = 0,
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}
