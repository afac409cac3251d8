/*
 * Drives the game through GameTest's command strings and checks the ad flows: interstitials after
 * clears, rewarded ads for hints, skips and time unlocks, the banner, the store, the gift shown on
 * return from the background, and start-up. Each test calls Start, which opens Home and runs
 * commands such as wait, click and collide. It then reads the shared Log, PlayerPrefs,
 * AudioListener.volume and the active scene. clearAs counts a clear without playing a stage.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Interstitials, rewarded ads, the banner, the store, the gift and start-up, and the rules of AllAdManager and MoPubAdManager.</summary>
public class AdTests : GameTest
{
	static AllAdManager Ads { get { return AllAdManager.Instance; } }
	/// <summary>
	/// Printed matches by substring, so this text also matches any longer line that contains it.
	/// </summary>
	const string MoPubInter = "[MoPub] interstitial on screen";

	/// <summary>
	/// Empties the Log so Printed sees only what this clear prints, and sets PreSceneName so
	/// StageCleared counts the clear as that stage.
	/// </summary>
	void clearAs (string stage)
	{
		Log.Clear ();
		LevelLockChecker.PreSceneName = stage;
		Ads.StageCleared ();
	}

	[Fact]
	public void AClearInWorldThreeShowsAnInterstitialWithSoundOffButNotTwiceWithinTenSeconds ()
	{
		// 1.3 seconds after clearing 3_1 the MoPub interstitial is up and sound is muted; 3
		// seconds later the volume is back to 1.
		Start ("wait 11", "click 3_1", "collide Ball Ball_B", "wait 1.3");
		Assert.True (Printed (MoPubInter));
		Assert.Equal (0f, AudioListener.volume);
		Run ("wait 3");
		Assert.Equal (1f, AudioListener.volume);
		Log.Clear ();
		// A second clear within the next few seconds reaches 3_3 without an interstitial, and the
		// world-three count key then reads -1.
		Run ("collide Ball Ball_B", "wait 3");
		Assert.Equal ("3_3", Scene);
		Assert.False (Printed (MoPubInter));
		Assert.Equal (-1, PlayerPrefs.GetInt ("Count_ShowInterstitialOnceTo3Times"));
	}

	[Fact]
	public void ClearCountsPickEveryThirdInWorldOneAndEverySecondInWorldTwo ()
	{
		Start ("wait 11");
		// Trace: the 1_1 and 1_2 clears print nothing and 1_3 prints. In world two, 2_1 and 2_2
		// come 4 seconds after that and print nothing, with the count key at -1. After 11 more
		// seconds, 2_3 prints.
		clearAs ("1_1");
		clearAs ("1_2");
		Assert.False (Printed (MoPubInter));
		clearAs ("1_3");
		Assert.True (Printed (MoPubInter));
		Run ("wait 4");
		clearAs ("2_1");
		clearAs ("2_2");
		Assert.False (Printed (MoPubInter));
		Assert.Equal (-1, PlayerPrefs.GetInt ("Count_ShowInterstitialOnceTo2Times"));
		Run ("wait 11");
		clearAs ("2_3");
		Assert.True (Printed (MoPubInter));
	}

	[Fact]
	public void NoInterstitialWhileTheStoreIsOpenOrAdsAreRemoved ()
	{
		// With the store open a clear logs the store message instead of showing an interstitial.
		Start ("wait 11", "click HintMenuButton", "click Store");
		clearAs ("3_1");
		Assert.True (Printed ("購入中なんでインタースティシャルはださない"));
		Run ("click StoreClose", "wait 1");
		// Setting IsNotAdEnabled to 1 stops both the clear and BannerShow from putting anything on
		// screen, and the log names the key.
		PlayerPrefs.SetInt ("IsNotAdEnabled", 1);
		clearAs ("3_1");
		Run ("wait 1", "click BannerShow");
		Assert.False (Printed ("on screen"));
		Assert.True (Printed ("IsNotAdEnabled"));
	}

	[Fact]
	public void WithoutAMoPubAdAppLovinShowsTheInterstitialAndTheReward ()
	{
		// With NoFill set, both the interstitial and the rewarded video come from AppLovin, and
		// the reward still raises remainHint to 3.
		MoPubAndroid.NoFill = true;
		Start ("wait 11");
		clearAs ("3_1");
		Assert.True (Printed ("[AppLovin] interstitial on screen"));
		Run ("wait 4", "click HintMenuButton", "click RewardHint", "wait 4");
		Assert.True (Printed ("[AppLovin] rewarded video on screen"));
		Assert.Equal (3, PlayerPrefs.GetInt ("remainHint"));
	}

	[Fact]
	public void ARewardedHintShowsLoadingMutesAndGivesAHint ()
	{
		// While the reward loads, the loading panel is shown and sound is muted; 3 seconds later
		// both are undone and the hint count reads 3.
		Start ("click 1_1", "wait 2", "click HintMenuButton", "click RewardHint");
		Assert.True (Active ("LoadingPanel"));
		Assert.Equal (0f, AudioListener.volume);
		Run ("wait 3");
		Assert.False (Active ("LoadingPanel"));
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal ("3", Text ("RemainHint"));
	}

	[Fact]
	public void ASkipRewardOpensAndLoadsTheNextStage ()
	{
		Start ();
		Assert.Null (Find ("Skip"));
		Run ("click 1_1", "wait 2");
		// Opens the skip alert directly, without its countdown; the Skip reward marks 1_2 open
		// (status 1) and loads it.
		HintManager.Instance.ShowAlert_Skip_NoCountDown ();
		Assert.True (Active ("Alert_Skip"));
		Run ("click HintMenuButton", "click Skip", "wait 3");
		Assert.Equal (1, PlayerPrefs.GetInt ("status1_2"));
		Assert.Equal ("1_2", Scene);
	}

	[Fact]
	public void ATimeUnlockRewardOpensTheNextTimeLockedStageOfEachLevel ()
	{
		Start ("wait 2", "click TimeUnlock", "wait 3");
		// Stage 19 of all three levels gets its time-unlock key. On Home, 1_19 gets a button and
		// 1_20 does not.
		foreach (var stage in new[] { "1_19", "2_19", "3_19" }) Assert.Equal (1, PlayerPrefs.GetInt ("timeUnlocked" + stage));
		Assert.True (Find ("1_19"));
		Assert.Null (Find ("1_20"));
	}

	[Fact]
	public void TheBannerLoadsOnHomeAndCanBeHiddenShownAndDestroyed ()
	{
		Start ("wait 2");
		Assert.True (Printed ("バナーがロードされた"));
		Run ("click BannerHide", "click BannerShow", "click BannerDestroy");
		Assert.True (Printed ("[MoPub] banner hidden"));
		Assert.True (Printed ("[MoPub] banner destroyed"));
	}

	[Fact]
	public void TheStoreSlidesInAnswersUnpaidAndClosesOrShowsANetworkError ()
	{
		Start ("click HintMenuButton", "click Store", "wait 0.5");
		Assert.True (SpriteSlicer2DDemoManager.Instance.StoreShowing);
		Assert.Equal (0f, Find ("StoreMenu").transform.position.y);
		Assert.True (Printed ("ストアにつながった"));
		// Opening the store buys nothing, so ads stay enabled.
		Assert.False (LevelLockChecker.IsNotAdEnabled ());
		Run ("click StoreClose", "wait 0.5");
		Assert.False (Active ("StoreMenuBackground"));
		Assert.False (SpriteSlicer2DDemoManager.Instance.StoreShowing);
		// Once the store is unreachable, opening it from a stage shows the error alert.
		UnityPurchasing.StoreReachable = false;
		Run ("click 1_1", "click HintMenuButton", "click Store");
		Assert.True (Active ("Alert_Error"));
	}

	[Fact]
	public void ComingBackFromTheBackgroundOpensTheGiftThatGivesAHint ()
	{
		// Pausing and resuming opens the gift. Escape closes it without raising the exit dialog,
		// and taking the gift raises remainHint to 3.
		Start ("pause", "resume");
		Assert.True (Active ("GiftCanvas"));
		Run ("key escape");
		Assert.False (Active ("GiftCanvas"));
		Assert.False (Printed ("[Dialog]"));
		Run ("pause", "resume", "click GiftButton");
		Assert.Equal (3, PlayerPrefs.GetInt ("remainHint"));
		Assert.False (Active ("GiftCanvas"));
	}

	[Fact]
	public void StartUpInitialisesFacebookMoPubAppLovinAndAsksForPermission ()
	{
		Start ("wait 2");
		Assert.True (Printed ("[Facebook] app activated"));
		Assert.True (Printed ("[AppLovin] initialized"));
		Assert.True (Printed ("MoPubSdkを初期化しました"));
		Assert.True (Printed ("[Permission] granted android.permission.WRITE_EXTERNAL_STORAGE"));
		Assert.True (AppLovin.IsPreloadedInterstitialVideo ());
		Assert.False (MoPubAdManager.Instance.IsNowLoading_Reward);
	}
}
