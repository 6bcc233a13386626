/*
 * Declares the filters for fetching quests, the sort orders for quest lists, and the quest states.
 */
using UnityEngine;

// from https://developers.google.com/games/services/android/quests#fetching_quests
public enum GP_QuestsSelect {
    /// <summary>
    /// Values 1 to 6 match the same-named GP_QuestState members, so casting a state's value gives
    /// its matching filter.
    /// </summary>
    SELECT_UPCOMING = 1,
    SELECT_OPEN = 2,
    SELECT_ACCEPTED = 3,
    SELECT_COMPLETED = 4,
    SELECT_EXPIRED = 5,
    SELECT_FAILED = 6,
    /// <summary>
    /// These two filters jump to 101 and 102 and have no counterpart in GP_QuestState.
    /// </summary>
    SELECT_COMPLETED_UNCLAIMED = 101,
    SELECT_ENDING_SOON	= 102
}

// from https://developers.google.com/games/services/android/quests#sorting_quests
public enum GP_QuestSortOrder {
    SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
    SORT_ORDER_ENDING_SOON_FIRST = 1
}

// from https://developers.google.com/games/services/android/quests#displaying_quests
public enum GP_QuestState {
    STATE_UPCOMING = 1,
    STATE_OPEN = 2,
    STATE_ACCEPTED = 3,
    STATE_COMPLETED = 4,
    STATE_EXPIRED = 5,
    STATE_FAILED = 6
}
