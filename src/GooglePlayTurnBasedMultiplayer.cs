/*
 * Declares the status of a turn-based match, whose turn it is, and the sort order for match lists.
 */
using UnityEngine;

// from https://developers.google.com/games/services/android/turnbasedMultiplayer#accessing_match_data
public enum GP_TBM_MatchStatus {
    /// <summary>
    /// Auto-matching is 0, so a default-valued status reads as auto-matching, not active.
    /// </summary>
    MATCH_STATUS_AUTO_MATCHING = 0,
    MATCH_STATUS_ACTIVE = 1,
    MATCH_STATUS_COMPLETE = 2,
    MATCH_STATUS_EXPIRED = 3,
    MATCH_STATUS_CANCELED = 4
}

// from https://developers.google.com/games/services/android/turnbasedMultiplayer#accessing_match_data
public enum GP_TBM_MatchTurnStatus {
    /// <summary>
    /// Turn statuses are numbered separately from match statuses: complete is 2 for a match but 3
    /// for a turn.
    /// </summary>
    MATCH_TURN_STATUS_INVITED = 0,
    MATCH_TURN_STATUS_MY_TURN = 1,
    MATCH_TURN_STATUS_THEIR_TURN = 2,
    MATCH_TURN_STATUS_COMPLETE = 3
}

// from https://developers.google.com/games/services/android/turnbasedMultiplayer#listing_matches
public enum GP_TBM_MatchesSortOrder {
    SORT_ORDER_MOST_RECENT_FIRST = 0,
    SORT_ORDER_SOCIAL_AGGREGATION = 1
}
