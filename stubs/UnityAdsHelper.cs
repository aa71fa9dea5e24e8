// Stand-in for the ad service helper: there is no ad network here, so it is never initialized
// nor ready and shows nothing; myResult is the outcome the scripts read and reset.
public static class UnityAdsHelper {
	public static int myResult;
	public static bool isInitialized() => false;
	public static bool isReady() => false;
	public static void ShowAd() { }
}
