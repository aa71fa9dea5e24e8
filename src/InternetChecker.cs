using UnityEngine;

/// <summary>
/// Connectivity check for the ad buttons: Check stores in isInternet whether the device can
/// reach a network.
/// </summary>
public class InternetChecker {

	public static bool isInternet;

	public void Check(){
		isInternet = Application.internetReachability != NetworkReachability.NotReachable;
	}
}
