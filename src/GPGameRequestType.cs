/*
 * Game request kinds, gift 1 and wish 2; the value 0 names no member.
 */
using UnityEngine;

public enum GPGameRequestType {
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}
