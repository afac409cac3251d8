// Stand-in for the MoPub ads SDK: a network that always has an ad, answering a moment later on the engine's
// clock (load 1 s, an ad on screen 2 s). NoFill, set only by tests, makes every request answer "no fill".
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubBase
{
	public class Consent
	{
		public enum Status { Unknown, Denied, DoNotTrack, PotentialWhitelist, Consented }
	}
	public enum RewardedNetwork { Facebook }
	public enum AdPosition { BottomCenter }
	public class SdkConfiguration
	{
		public string AdUnitId;
		public RewardedNetwork[] NetworksToInit;
	}
}

public class MoPubAndroid : MoPubBase
{
	public static bool NoFill;
	static HashSet<string> loaded = new HashSet<string> ();

	public static bool CanCollectPersonalInfo { get; private set; }
	public static Consent.Status CurrentConsentStatus { get; private set; }
	public static bool ShouldShowConsentDialog { get; private set; }
	public static bool? IsGdprApplicable { get; private set; }

	public static void InitializeSdk (SdkConfiguration config)
	{
		loaded.Clear ();
		Debug.Log ("[MoPub] init " + config.AdUnitId + ", networks: " + string.Join (",", config.NetworksToInit));
		Engine.After (1, () => {
			// Consent values are fixed here (personal info collectable, no dialog, GDPR not
			// applicable), where the SDK reports the user's actual consent state.
			CanCollectPersonalInfo = true;
			CurrentConsentStatus = Consent.Status.Unknown;
			ShouldShowConsentDialog = false;
			IsGdprApplicable = false;
			MoPubManager.Raise (MoPubManager.OnSdkInitalizedEvent, config.AdUnitId);
		});
	}
	/// <summary>
	/// The three plugin loaders have empty bodies in this stub; the SDK loads the ad-network
	/// plugins for the given ad units.
	/// </summary>
	public static void LoadBannerPluginsForAdUnits (string[] adUnits) { }
	public static void LoadInterstitialPluginsForAdUnits (string[] adUnits) { }
	public static void LoadRewardedVideoPluginsForAdUnits (string[] adUnits) { }
	public static void ReportApplicationOpen (string iTunesAppId) { }
	public static void EnableLocationSupport (bool shouldUseLocation) { }

	public static void CreateBanner (string adUnitId, AdPosition position)
	{
		Engine.After (1, () => {
			// A loaded banner always reports a height of 50 in this stub, unlike the SDK, which
			// reports the banner's real height.
			if (NoFill) MoPubManager.Raise (MoPubManager.OnAdFailedEvent, adUnitId, "NO_FILL");
			else MoPubManager.Raise (MoPubManager.OnAdLoadedEvent, adUnitId, 50f);
		});
	}
	public static void ShowBanner (string adUnitId, bool shouldShow) { Debug.Log ("[MoPub] banner " + (shouldShow ? "shown" : "hidden")); }
	public static void DestroyBanner (string adUnitId) { Debug.Log ("[MoPub] banner destroyed"); }

	public static void RequestInterstitialAd (string adUnitId, string keywords, string userDataKeywords)
	{
		Engine.After (1, () => {
			if (NoFill) {
				MoPubManager.Raise (MoPubManager.OnInterstitialFailedEvent, adUnitId, "NO_FILL");
				return;
			}
			loaded.Add (adUnitId);
			MoPubManager.Raise (MoPubManager.OnInterstitialLoadedEvent, adUnitId);
		});
	}
	public static void ShowInterstitialAd (string adUnitId)
	{
		if (!loaded.Remove (adUnitId)) return;
		Debug.Log ("[MoPub] interstitial on screen");
		MoPubManager.Raise (MoPubManager.OnInterstitialShownEvent, adUnitId);
		Engine.After (2, () => MoPubManager.Raise (MoPubManager.OnInterstitialDismissedEvent, adUnitId));
	}

	public static void RequestRewardedVideo (string adUnitId, object mediationSettings, string keywords, string userDataKeywords, double latitude, double longitude, string customerId)
	{
		Engine.After (1, () => {
			if (NoFill) {
				MoPubManager.Raise (MoPubManager.OnRewardedVideoFailedEvent, adUnitId, "NO_FILL");
				return;
			}
			loaded.Add (adUnitId);
			MoPubManager.Raise (MoPubManager.OnRewardedVideoLoadedEvent, adUnitId);
		});
	}
	public static void ShowRewardedVideo (string adUnitId, string customData)
	{
		if (!loaded.Remove (adUnitId)) {
			MoPubManager.Raise (MoPubManager.OnRewardedVideoFailedToPlayEvent, adUnitId, "not loaded");
			return;
		}
		Debug.Log ("[MoPub] rewarded video on screen");
		MoPubManager.Raise (MoPubManager.OnRewardedVideoShownEvent, adUnitId);
		Engine.After (2, () => {
			// The reward is always labelled "reward" with amount 1 here; the SDK passes the reward
			// set for the ad unit.
			MoPubManager.Raise (MoPubManager.OnRewardedVideoReceivedRewardEvent, adUnitId, "reward", 1f);
			MoPubManager.Raise (MoPubManager.OnRewardedVideoClosedEvent, adUnitId);
		});
	}
}

public static class MoPubManager
{
	public static Action<string> OnSdkInitalizedEvent;
	public static Action<MoPubBase.Consent.Status, MoPubBase.Consent.Status, bool> OnConsentStatusChangedEvent;
	public static Action OnConsentDialogLoadedEvent, OnConsentDialogShownEvent;
	public static Action<string> OnConsentDialogFailedEvent;
	public static Action<string, float> OnAdLoadedEvent;
	public static Action<string, string> OnAdFailedEvent, OnInterstitialFailedEvent, OnRewardedVideoFailedEvent, OnRewardedVideoFailedToPlayEvent;
	public static Action<string> OnInterstitialLoadedEvent, OnInterstitialShownEvent, OnInterstitialDismissedEvent;
	public static Action<string> OnRewardedVideoLoadedEvent, OnRewardedVideoShownEvent, OnRewardedVideoClosedEvent;
	public static Action<string, string, float> OnRewardedVideoReceivedRewardEvent;

	internal static void Raise (Action<string> e, string a) { if (e != null) e (a); }
	internal static void Raise (Action<string, string> e, string a, string b) { if (e != null) e (a, b); }
	internal static void Raise (Action<string, float> e, string a, float b) { if (e != null) e (a, b); }
	internal static void Raise (Action<string, string, float> e, string a, string b, float c) { if (e != null) e (a, b, c); }
}
