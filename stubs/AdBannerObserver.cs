// Stand-in for the AdMob banner plugin's AdBannerObserver: Show and Hide print a line where the
// plugin would show or hide the banner. No network.
using UnityEngine;

public class AdBannerObserver : MonoBehaviour {
	public void Show() {
		print("ad shown");
	}

	public void Hide() {
		print("ad hidden");
	}
}
