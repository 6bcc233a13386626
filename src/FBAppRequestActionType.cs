/*
 * Kinds of app request action; Undefined is last, so the default value 0 is Send, not Undefined.
 */
using UnityEngine;

public enum FBAppRequestActionType {
	
		  Send,
		  AskFor, 
		  Turn,
          Undefined
		
}
