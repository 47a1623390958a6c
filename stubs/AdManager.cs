// Stand-in for the ad service, which is not rebuilt here: it prints what it would do.
using UnityEngine;

public static class AdManager
{
	public static float Delayvar = 1f;

	public static void cacheFullScreenAd() { Debug.Log("a full-screen ad would be cached"); }
	public static void showFullScreenAd() { Debug.Log("a full-screen ad would be shown"); }
}
