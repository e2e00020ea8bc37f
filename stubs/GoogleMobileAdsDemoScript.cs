// Stand-in for the ad service's interstitial script, not the service: RequestInterstitial loads
// one interstitial, ShowInterstitial shows it (a log line) only when one is loaded, and spends it.
// No network.
using UnityEngine;

public class GoogleMobileAdsDemoScript {
	public bool loaded;

	public void RequestInterstitial () {
		loaded = true;
	}

	public void ShowInterstitial () {
		if (loaded) {
			loaded = false;
			Debug.Log ("interstitial shown");
		}
	}
}
