// Stand-in for the AppLovin ads SDK: an ad is ready 1 s after it is asked for and on screen for 2 s; its event
// strings reach the listener object by SendMessage("onAppLovinEventReceived"). NoFill, set only by tests,
// makes every load fail.
using UnityEngine;

public static class AppLovin
{
	public static bool NoFill;
	static string listener;
	static bool interLoaded, rewardLoaded;

	public static void SetSdkKey (string key) { }
	public static void InitializeSdk ()
	{
		interLoaded = rewardLoaded = false;
		Debug.Log ("[AppLovin] initialized");
	}
	public static void SetUnityAdListener (string gameObjectName) { listener = gameObjectName; }

	public static void PreloadInterstitial (string zoneId)
	{
		Engine.After (1, () => {
			interLoaded = !NoFill;
			send (NoFill ? "LOADINTERFAILED" : "LOADEDINTER");
		});
	}
	public static bool IsPreloadedInterstitialVideo () { return interLoaded; }
	public static void ShowInterstitial ()
	{
		if (!interLoaded) return;
		interLoaded = false;
		Debug.Log ("[AppLovin] interstitial on screen");
		send ("DISPLAYEDINTER");
		Engine.After (2, () => send ("HIDDENINTER"));
	}

	public static void LoadRewardedInterstitial (string zoneId)
	{
		Engine.After (1, () => {
			rewardLoaded = !NoFill;
			send (NoFill ? "LOADREWARDEDFAILED" : "LOADEDREWARDED");
		});
	}
	public static bool IsIncentInterstitialReady (string zoneId) { return rewardLoaded; }
	public static void ShowRewardedInterstitial ()
	{
		if (!rewardLoaded) return;
		rewardLoaded = false;
		Debug.Log ("[AppLovin] rewarded video on screen");
		send ("DISPLAYEDREWARDED");
		Engine.After (2, () => {
			send ("REWARDAPPROVEDINFO");
			send ("HIDDENREWARDED");
		});
	}

	static void send (string ev)
	{
		var g = GameObject.Find (listener ?? string.Empty);
		if (g) g.SendMessage ("onAppLovinEventReceived", ev);
	}
}
