/*
 * Leaderboard time spans, listed in reverse value order: TODAY is 0 and ALL_TIME is 2.
 */
using UnityEngine;

// from https://developers.google.com/games/services/android/leaderboards#displaying_leaderboards
public enum GPBoardTimeSpan {
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}
