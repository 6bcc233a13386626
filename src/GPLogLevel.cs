/*
 * Log levels rising in severity from VERBOSE 0 to ERROR 3, so numeric comparisons order them.
 */
using UnityEngine;

public enum GPLogLevel {
    VERBOSE = 0,
    INFO = 1,
    WARNING = 2,
    ERROR = 3
}
