/*
 * Routes MoPub SDK callbacks into MoPubAdManager and AllAdManager. OnEnable caches both singletons
 * and subscribes one handler per SDK event, and OnDisable removes the same set, so a disable and
 * re-enable cycle never doubles handlers. Load callbacks set the manager's per-unit loaded flags,
 * while failures mostly just log. Dismiss and close callbacks clear the loaded flag, let
 * AllAdManager restore the game, then request the next ad.
 */
using UnityEngine;
using System.Collections;

public class MoPubAdEventListener : MonoBehaviour
{
	MoPubAdManager _mopubAdManager;
	AllAdManager _allAdManager;
	void OnEnable()
	{
		// Cached here, so both singletons have to exist before this component is enabled.
		_mopubAdManager = MoPubAdManager.Instance;
		_allAdManager = AllAdManager.Instance;

		// Attach to events coming from the MoPub SDK.
		MoPubManager.OnSdkInitalizedEvent += OnSdkInitializedEvent;
		MoPubManager.OnConsentStatusChangedEvent += OnConsentStatusChangedEvent;
		MoPubManager.OnConsentDialogLoadedEvent += OnConsentDialogLoadedEvent;
		MoPubManager.OnConsentDialogFailedEvent += OnConsentDialogFailedEvent;
		MoPubManager.OnConsentDialogShownEvent += OnConsentDialogShownEvent;
		MoPubManager.OnAdLoadedEvent += onAdLoadedEvent;
		MoPubManager.OnAdFailedEvent += onAdFailedEvent;
		MoPubManager.OnInterstitialLoadedEvent += onInterstitialLoadedEvent;
		MoPubManager.OnInterstitialFailedEvent += onInterstitialFailedEvent;
		MoPubManager.OnInterstitialShownEvent += onInterstitialShownEvent;
		MoPubManager.OnInterstitialDismissedEvent += onInterstitialDismissedEvent;
		MoPubManager.OnRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
		MoPubManager.OnRewardedVideoFailedEvent += onRewardedVideoFailedEvent;
		MoPubManager.OnRewardedVideoShownEvent += onRewardedVideoShownEvent;
		MoPubManager.OnRewardedVideoFailedToPlayEvent += onRewardedVideoFailedToPlayEvent;
		MoPubManager.OnRewardedVideoReceivedRewardEvent += onRewardedVideoReceivedRewardEvent;
		MoPubManager.OnRewardedVideoClosedEvent += onRewardedVideoClosedEvent;
	}

	void OnDisable()
	{
		// Remove event handlers
		MoPubManager.OnSdkInitalizedEvent -= OnSdkInitializedEvent;
		MoPubManager.OnConsentStatusChangedEvent -= OnConsentStatusChangedEvent;
		MoPubManager.OnConsentDialogLoadedEvent -= OnConsentDialogLoadedEvent;
		MoPubManager.OnConsentDialogFailedEvent -= OnConsentDialogFailedEvent;
		MoPubManager.OnConsentDialogShownEvent -= OnConsentDialogShownEvent;
		MoPubManager.OnAdLoadedEvent -= onAdLoadedEvent;
		MoPubManager.OnAdFailedEvent -= onAdFailedEvent;
		MoPubManager.OnInterstitialLoadedEvent -= onInterstitialLoadedEvent;
		MoPubManager.OnInterstitialFailedEvent -= onInterstitialFailedEvent;
		MoPubManager.OnInterstitialShownEvent -= onInterstitialShownEvent;
		MoPubManager.OnInterstitialDismissedEvent -= onInterstitialDismissedEvent;
		MoPubManager.OnRewardedVideoLoadedEvent -= onRewardedVideoLoadedEvent;
		MoPubManager.OnRewardedVideoFailedEvent -= onRewardedVideoFailedEvent;
		MoPubManager.OnRewardedVideoShownEvent -= onRewardedVideoShownEvent;
		MoPubManager.OnRewardedVideoFailedToPlayEvent -= onRewardedVideoFailedToPlayEvent;
		MoPubManager.OnRewardedVideoReceivedRewardEvent -= onRewardedVideoReceivedRewardEvent;
		MoPubManager.OnRewardedVideoClosedEvent -= onRewardedVideoClosedEvent;
	}
	/// <summary>
	/// Logs one error line: for action "load banner", unit X and error "timeout" it reads "...
	/// Failed to load banner ad unit X: timeout", and the colon part is dropped when error is null
	/// or empty.
	/// </summary>
	void AdFailed(string adUnitId, string action, string error)
	{
		string message = "エラー！ Failed to " + action + " ad unit " + adUnitId;
		if (!string.IsNullOrEmpty(error))
		{
			message += ": " + error;
		}
		Debug.LogError(message);
	}
	/// <summary>
	/// Copies the SDK's consent state into the manager once initialization completes.
	/// </summary>
	void OnSdkInitializedEvent(string adUnitId)
	{
		Debug.Log("MoPubSdkを初期化しました: " + adUnitId);
		_mopubAdManager.SdkInitialized();
	}
	void OnConsentStatusChangedEvent(MoPubBase.Consent.Status oldStatus, MoPubBase.Consent.Status newStatus, bool canCollectPersonalInfo)
	{
		Debug.Log("OnConsetStatusChangedEvent: old=" + oldStatus + " new=" + newStatus + " personalInfoOk=" + canCollectPersonalInfo);
		_mopubAdManager.ConsentStatusChanged(newStatus, canCollectPersonalInfo);
	}
	void OnConsentDialogLoadedEvent()
	{
		Debug.Log("OnConsentDialogLoadedEvent: dialog loaded");
		// Set on load and cleared once shown, so the flag means a dialog is ready and not yet
		// used.
		_mopubAdManager.ConsentDialogLoaded = true;
	}
	void OnConsentDialogFailedEvent(string err)
	{
		Debug.Log("OnConsentDialogFailedEvent: error = " + err);
	}
	void OnConsentDialogShownEvent()
	{
		Debug.Log("OnConsentDialogShownEvent: dialog shown");
		_mopubAdManager.ConsentDialogLoaded = false;
	}

	void onAdLoadedEvent(string adUnitId, float height)
	{
		Debug.Log("バナーロードしました");
		Debug.Log("OnAdLoadedEvent: " + adUnitId + " height: " + height);

		// The manager marks a loaded banner as both loaded and shown, because BannerLoad already
		// asked for it to be shown.
		_mopubAdManager.BannerLoaded(adUnitId, height);
	}

	void onAdFailedEvent(string adUnitId, string error)
	{
		Debug.Log("バナーロードできず");
		AdFailed(adUnitId, "load banner", error);
	}

	void onInterstitialLoadedEvent(string adUnitId)
	{
		Debug.Log("インターロードしました");
		Debug.Log("onInterstitialLoadedEvent: " + adUnitId);
		_mopubAdManager.AdLoaded(adUnitId);
	}

	void onInterstitialFailedEvent(string adUnitId, string error)
	{
		Debug.Log("インターロードできず");
		AdFailed(adUnitId, "load interstitial", error);
	}

	void onInterstitialShownEvent(string adUnitId)
	{
		print("インター見たよ");
		Debug.Log("onInterstitialShownEvent: " + adUnitId);
	}

	void onInterstitialDismissedEvent(string adUnitId)
	{
		print("インターdismissed");
		Debug.Log("onInterstitialDismissedEvent: " + adUnitId);
		// Must run before InterLoad: InterLoad returns early while the unit is still marked
		// loaded, so the next interstitial would never be requested.
		_mopubAdManager.AdDismissed(adUnitId);
		//ボタンとか止めてた音解除など
		_allAdManager.AdClosed();
		_mopubAdManager.InterLoad();
	}

	void onRewardedVideoLoadedEvent(string adUnitId)
	{
		// Clears the in-progress flag before the loaded flag is set, so RewardShow can go ahead.
		_mopubAdManager.RewardedVideoLoaded();
		Debug.Log("リワードロードした");
		Debug.Log("onRewardedVideoLoadedEvent: " + adUnitId);
		_mopubAdManager.AdLoaded(adUnitId);
	}

	void onRewardedVideoFailedEvent(string adUnitId, string error)
	{
		// A failure also clears the in-progress flag; otherwise RewardLoad and RewardShow would
		// keep returning early. No retry is started here.
		_mopubAdManager.RewardedVideoLoaded();
		Debug.Log("リワードロードできず");

		AdFailed(adUnitId, "load rewarded video", error);
	}

	/// <summary>
	/// Runs once: it waits five real-time seconds, which Time.timeScale does not affect, then asks
	/// the manager to load a rewarded video.
	/// </summary>
	IEnumerator retryLoadReward()
	{
		for (int i = 0; i < 1; i++)
		{
			print((i + 1) + "回目のロードじゃ");
			yield return new WaitForSecondsRealtime(5);
			_mopubAdManager.RewardLoad();
		}
	}

	void onRewardedVideoShownEvent(string adUnitId)
	{
		Debug.Log("onRewardedVideoShownEvent: " + adUnitId);
		print("リワードを一部以上見た");
	}

	void onRewardedVideoFailedToPlayEvent(string adUnitId, string error)
	{
		Debug.Log("リワードロード再生できず");
		AdFailed(adUnitId, "play rewarded video", error);
		// Same order as the close handler: the loaded flag is cleared first so RewardLoad does not
		// return early.
		_mopubAdManager.AdDismissed(adUnitId);
		//ボタンとか止めてた音解除など
		_allAdManager.AdClosed();
		//再ロード次第、trueに。
		_mopubAdManager.RewardLoad();
	}

	void onRewardedVideoReceivedRewardEvent(string adUnitId, string label, float amount)
	{
		Debug.Log("OnRewardedVideoReceivedRewardEvent for ad unit id " +
			adUnitId + " currency:" + label + " amount:" + amount);
		print("本来リワードを表示するメソッド");
		// The reward is granted here, on the reward callback, not on the shown or closed
		// callbacks.
		_allAdManager.RewardGive();
	}

	void onRewardedVideoClosedEvent(string adUnitId)
	{
		Debug.Log("onRewardedVideoClosedEvent: " + adUnitId);
		print("リワード閉じたよ");
		// Closing does not grant anything; a reward comes only through the received-reward
		// handler.
		_mopubAdManager.AdDismissed(adUnitId);
		//ボタンとか止めてた音解除など
		_allAdManager.AdClosed();
		//再ロード次第、trueに。
		_mopubAdManager.RewardLoad();

	}
}
