/*
 * Two request states, Pending and Deleted, with Pending as the default value 0.
 */
using UnityEngine;

public enum FBAppRequestState {

		Pending,
		Deleted

}
