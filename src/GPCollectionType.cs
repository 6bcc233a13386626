/*
 * Chooses whether a collection is global, the default value 0, or limited to friends.
 */
using UnityEngine;

public enum GPCollectionType {
    GLOBAL = 0,
    FRIENDS = 1
}
