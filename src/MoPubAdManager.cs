/*
 * Drives MoPub banner, interstitial and rewarded-video ads, with one ad unit each. Awake registers
 * every unit in two dictionaries, loaded and shown, which the load and show methods read. Start
 * then initializes the SDK and requests all three ads. The loaded flags are set and cleared from
 * SDK callbacks forwarded by MoPubAdEventListener, so a unit reads as loaded from its load
 * callback until its dismiss callback. When an interstitial or reward is not ready, the show
 * methods request a new load and fall back to ApplovinManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoPubAdManager : SingletonMonoBehaviourWithDestroy <MoPubAdManager> {

	bool _consentDialogLoaded;
	bool _canCollectPersonalInfo;
	MoPubBase.Consent.Status _currentConsentStatus;
	bool _shouldShowConsentDialog;

	AllAdManager _allAdManager;
	ApplovinManager _applovinManager;


	/// <summary>
	/// Keyed by ad unit id; reading an id that was never registered throws KeyNotFoundException,
	/// while writing one adds it.
	/// </summary>
	readonly Dictionary<string, bool> _adUnitToLoadedMapping = new Dictionary<string, bool>();
	readonly Dictionary<string, bool> _adUnitToShownMapping = new Dictionary<string, bool>();

	                                     // Ad Unit IDs
	string _bannerAdUnit = "YOUR_BANNER_AD_UNIT_ID";
	string _interstitialAdUnit = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	string _rewardedVideoAdUnit = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	static string _customDataDefaultText = "Optional custom data";      // Default text for custom data input field
	string _rvCustomData = _customDataDefaultText;
	string _rrmCustomData = _customDataDefaultText;

	bool? _isGdprApplicable = false;
	/// <summary>
	/// True from a rewarded request until the SDK reports either a load or a failure; it blocks
	/// duplicate requests.
	/// </summary>
	public bool IsNowLoading_Reward;
	public bool ConsentDialogLoaded
	{
		private get { return _consentDialogLoaded; }
		set { _consentDialogLoaded = value; }
	}

	string GetCustomData(string customDataFieldValue)
	{
		// Returns null while the value still equals the default text, otherwise the value itself.
		return customDataFieldValue != _customDataDefaultText ? customDataFieldValue : null;
	}

	private void Awake()
	{
		_allAdManager = AllAdManager.Instance;
		_applovinManager = ApplovinManager.Instance;
		adSetup();
	}

	private void adSetup()
	{
		addAdUnitToStateMaps(_bannerAdUnit);
		addAdUnitToStateMaps(_interstitialAdUnit);
		addAdUnitToStateMaps(_rewardedVideoAdUnit);

		ConsentDialogLoaded = false;
	}

	void Start()
	{
		#region 最初の設定

		// The initial configuration specifies your primary ad unit ID to kick off loading:
		MoPubBase.RewardedNetwork[] networks = { MoPubBase.RewardedNetwork.Facebook };
		var initialConfig = new MoPubBase.SdkConfiguration
		{
			AdUnitId = _bannerAdUnit,

			NetworksToInit = networks,
		};

		MoPubAndroid.InitializeSdk(initialConfig);

		#endregion

		#region ロードとか
		MoPubAndroid.LoadBannerPluginsForAdUnits(new string[] { _bannerAdUnit });
		MoPubAndroid.LoadInterstitialPluginsForAdUnits(new string[] { _interstitialAdUnit });
		MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(new string[] { _rewardedVideoAdUnit });

		MoPubAndroid.ReportApplicationOpen("YOUR_ITUNES_APP_ID");

		// If not already set in the AndroidManifest file, you can explicitly enable Android Marshmallow location permissions here
		MoPubAndroid.EnableLocationSupport(true); // Usually this is enabled in your AndroidManifest

		//バナーとリワード、インター　ロード
		BannerLoad();
		InterLoad();
		RewardLoad();
		#endregion
	}

	public void SdkInitialized()
	{
		// Once the SDK has been initialized, request consent information
		_canCollectPersonalInfo = MoPubAndroid.CanCollectPersonalInfo;
		// Read once after initialization; ConsentStatusChanged later overwrites these fields.
		_currentConsentStatus = MoPubAndroid.CurrentConsentStatus;

		_shouldShowConsentDialog = MoPubAndroid.ShouldShowConsentDialog;
		_isGdprApplicable = MoPubAndroid.IsGdprApplicable;
	}

	// Fires when the user returns from the MoPubConsentDialog screen.
	public void ConsentStatusChanged(MoPubBase.Consent.Status newStatus, bool canCollectPersonalInfo)
	{
		// Save new consent info
		_canCollectPersonalInfo = canCollectPersonalInfo;
		_currentConsentStatus = newStatus;

		// Update should sdhow consent dialog flag
		_shouldShowConsentDialog = MoPubAndroid.ShouldShowConsentDialog;
	}

	void addAdUnitToStateMaps(string adUnit)
	{
		// Dictionary.Add throws on a duplicate key, so two units sharing one id make Awake fail.
		_adUnitToLoadedMapping.Add(adUnit, false);
		_adUnitToShownMapping.Add(adUnit, false);
	}

	public void BannerLoaded(string adUnitId, float height)
	{
		Debug.Log("バナーがロードされた");
		AdLoaded(adUnitId);
		_adUnitToShownMapping[adUnitId] = true;
	}

	public void AdLoaded(string adUnit)
	{
		_adUnitToLoadedMapping[adUnit] = true;
	}


	public void AdFailed(string error)
	{
	}

	public void AdDismissed(string adUnit)
	{
		_adUnitToLoadedMapping[adUnit] = false;
	}

	public void BannerLoad()
	{
		// The banner is marked loaded only by the BannerLoaded callback, so repeat calls before
		// that callback reach CreateBanner again.
		if (_adUnitToLoadedMapping[_bannerAdUnit])
		{
			print("バナーはすでにロードされてる");
			return;
		}

		if (LevelLockChecker.IsNotAdEnabled()) return;

		Debug.Log("バナーロード: " + _bannerAdUnit);
		MoPubAndroid.CreateBanner(_bannerAdUnit, MoPubBase.AdPosition.BottomCenter);
		MoPubAndroid.ShowBanner(_bannerAdUnit, true);
	}

	public void BannerShow()
	{
		if (LevelLockChecker.IsNotAdEnabled()) return;

		Debug.Log("バナー表示");
		MoPubAndroid.ShowBanner(_bannerAdUnit, true);
		_adUnitToShownMapping[_bannerAdUnit] = true;
	}

	public void BannerDestroy()
	{
		Debug.Log("バナー破壊");
		MoPubAndroid.DestroyBanner(_bannerAdUnit);
		// Clearing both flags lets a later BannerLoad create the banner again.
		_adUnitToLoadedMapping[_bannerAdUnit] = false;
		_adUnitToShownMapping[_bannerAdUnit] = false;
	}


	public void BannerHide()
	{
		Debug.Log("バナー非表示");
		MoPubAndroid.ShowBanner(_bannerAdUnit, false);
		_adUnitToShownMapping[_bannerAdUnit] = false;
	}

	//==================================================================================================================

	public void InterLoad()
	{
		//いらない気がするが、ロードしてるものをロードしない。
		if (_adUnitToLoadedMapping[_interstitialAdUnit])
		{
			print("インターはすでにロードされてる");
			return;
		}

		if (LevelLockChecker.IsNotAdEnabled()) return;

		Debug.Log("インターロード : " + _interstitialAdUnit);
		MoPubAndroid.RequestInterstitialAd(_interstitialAdUnit, string.Empty, string.Empty);
	}

	public void InterShow()
	{
		if (LevelLockChecker.IsNotAdEnabled()) return;


		// The flag stays true while the ad shows and is cleared only by the dismiss callback.
		if (_adUnitToLoadedMapping[_interstitialAdUnit])
		{
			//ボタンとか止めたり
			_allAdManager.AdShowPreparation();
			print("インター表示");
			MoPubAndroid.ShowInterstitialAd(_interstitialAdUnit);

			// SendAnalytics takes the parameter key first, so this logs event "suceeded" with
			// parameter inter = 1.
			UnityAnalyticsSender.SendAnalytics("inter", "suceeded");
		}
		else
		{
			print("インター準備できてない。");
			InterLoad();
			// Shows an ad from the other network while the MoPub interstitial reloads.
			_applovinManager.InterstitialShow_ApplovinDirect();	//追加

			UnityAnalyticsSender.SendAnalytics("inter", "noAd_failed");
		}
	}

	//================================for 1video==================================

	public void RewardLoad()
	{
		Debug.Log("リワードをロードする : " + _rewardedVideoAdUnit);

		if (_adUnitToLoadedMapping[_rewardedVideoAdUnit])
		{
			print("リワードはすでにロードされてる");
			return;
		}
		//今リワードロード中
		if (IsNowLoading_Reward)
		{
			print("今リワード、ロード中");
			return;
		}
		// Set before the request, so a second call made before the callback returns early.
		IsNowLoading_Reward = true;    //追加
		MoPubAndroid.RequestRewardedVideo(_rewardedVideoAdUnit, null, null, null, 99999d, 99999d, null);
	}

	public void RewardShow()
	{
		// While loading, nothing is shown and no fallback runs, unlike the not-loaded branch
		// below.
		if (IsNowLoading_Reward)
		{
			print("今リワード、ロード中 待たれよ　実際待つと広告が表示される。");
			return;
		}

		if (_adUnitToLoadedMapping[_rewardedVideoAdUnit])
		{
			//ボタンとか止めたり
			_allAdManager.AdShowPreparation();
			print("リワード表示");
			MoPubAndroid.ShowRewardedVideo(_rewardedVideoAdUnit, null);

			UnityAnalyticsSender.SendAnalytics("reward", "suceeded");
		}
		else
		{
			print("リワード準備できてない。ので再ロード");
			RewardLoad();
			_applovinManager.RewardShow_ApplovinDirect();   //追加

			UnityAnalyticsSender.SendAnalytics("reward", "noAd_failed");
		}
	}

	public void RewardedVideoLoaded()
	{
		print("リワード、ロード終了(成功したとは限らない)");
		// Called from both the loaded and failed callbacks, so it only ends the in-progress state;
		// AdLoaded sets the loaded flag separately.
		IsNowLoading_Reward = false;
	}
}
