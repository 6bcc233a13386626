// Stand-in for an ad network's SDK: prints that a video ad is shown.
using UnityEngine;

public static class AdNetwork
{
	public static void ShowVideo() { Debug.Log("[Ads] showing a video ad"); }
}
