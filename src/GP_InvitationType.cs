/*
 * Tells real-time invitations, value 0, apart from turn-based ones, value 1.
 */
using UnityEngine;

public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME = 0, 
	INVITATION_TYPE_TURN_BASED = 1
}
