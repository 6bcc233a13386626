/*
 * Profile image sizes; the members are lower-case, so ToString yields the lower-case name.
 */
using UnityEngine;

public enum FacebookProfileImageSize {
	
		  large,
		  normal,
		  small,
		  square
		

}
