// Stand-in for the Android native plugin's dialog and vibration: prints what the phone would show or do.
using UnityEngine;

public static class AndroidMessage
{
	public static void Create(string title, string message) { Debug.Log("[Dialog] " + title + ": " + message); }
}

public static class VibrationManager
{
	public static bool HasVibrator() { return true; }

	public static void Vibrate(long ms) { Debug.Log("vibrate " + ms + " ms"); }
}
