/*
 * Picks the image encoding, JPG or PNG, numbered 0 and 1.
 */
using UnityEngine;



public enum AndroidCameraImageFormat {
	JPG = 0,
	PNG = 1
}
