// Stand-ins for the ad networks (AdColony, Unity Ads, AdMob, popup ads): each prints what it would show.
// A rewarded video is always available, and ends watched to the end.
using System;

public class AdColony {
	public static Action<bool> OnVideoFinished;
}

public class VideoAdManager {
	public static event Action unityAdsFinishedEvent;

	public static bool IsVideoAvailable() => true;

	public static void ShowVideo() {
		Console.WriteLine("ad: rewarded video, watched to the end");
		unityAdsFinishedEvent?.Invoke();
	}
}

public class TPAdmobManager {
	public static void ShowTopBanner(bool value) { Console.WriteLine("ad: top banner"); }
	public static void HideBanner() { Console.WriteLine("ad: banner hidden"); }
	public static void RequestInterstitial(bool value) { Console.WriteLine("ad: interstitial requested"); }
}

public class PopupAdManager {
	public static void ShowPopupAd() { Console.WriteLine("ad: popup"); }
}
