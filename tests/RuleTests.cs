/*
 * Calls LevelLockChecker and the ad managers directly after Start, with PlayerPrefs keys set by
 * hand, to pin their rules. Those rules cover which stages are open, what follows a stage,
 * skipping, unlocking all stages, parsing stage names, the retry count behind the free hint, and
 * guards against overlapping rewards or repeated banner loads.
 */
using UnityEngine;
using Xunit;

/// <summary>LevelLockChecker's rules and those of the ad managers.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void StagesOpenEverySixthPast18OrAfterTheOneBeforeIsCleared ()
	{
		// 1_7 and 2_19 open with no clears, while 1_2 opens only once status1_1 is 2.
		// PreTimeUnlockedStage gives the highest time-unlocked stage: 18, then 20 after the keys
		// for 19 and 20 are set.
		Start ();
		Assert.True (LevelLockChecker.IsAvailable ("1_7"));
		Assert.True (LevelLockChecker.IsAvailable (2, 19));
		Assert.False (LevelLockChecker.IsAvailable ("1_2"));
		PlayerPrefs.SetInt ("status1_1", 2);
		Assert.True (LevelLockChecker.IsAvailable ("1_2"));
		Assert.True (LevelLockChecker.IsTimeUnlockedStage (1, 18));
		Assert.False (LevelLockChecker.IsTimeUnlockedStage (1, 19));
		Assert.Equal (18, LevelLockChecker.PreTimeUnlockedStage (1));
		PlayerPrefs.SetInt ("timeUnlocked1_19", 1);
		PlayerPrefs.SetInt ("timeUnlocked1_20", 1);
		Assert.Equal (20, LevelLockChecker.PreTimeUnlockedStage (1));
		Assert.False (LevelLockChecker.HasFinishedTimeUnlocked ());
	}

	[Fact]
	public void TheNextSceneIsTheNextStageElseTheNextLevelElseHomeAndOnlyALockedNextCanBeSkippedTo ()
	{
		Start ();
		// 1_5 is followed by 1_6. Both 1_18, the last listed stage, and 1_24 go to 2_1. The end of
		// level three and non-stage names go Home.
		string[,] cases = { { "1_5", "1_6" }, { "1_18", "2_1" }, { "1_24", "2_1" }, { "3_18", "Home" }, { "Start", "Home" } };
		for (int i = 0; i < cases.GetLength (0); i++) {
			LevelLockChecker.PreSceneName = cases[i, 0];
			Assert.Equal (cases[i, 1], LevelLockChecker.NextSceneName ());
		}
		foreach (var stage in new[] { "1_5", "1_6", "1_18", "1_24" }) {
			LevelLockChecker.PreSceneName = stage;
			// Of these four stages only 1_5 may skip, the one whose next stage, 1_6, is still
			// locked.
			Assert.Equal (stage == "1_5", LevelLockChecker.IsAbleToSkip ());
		}
		// Once 1_19 is time-unlocked it follows 1_18, and UnlockNextStageStatus sets its status to
		// 1.
		PlayerPrefs.SetInt ("timeUnlocked1_19", 1);
		LevelLockChecker.PreSceneName = "1_18";
		Assert.Equal ("1_19", LevelLockChecker.NextSceneName ());
		LevelLockChecker.UnlockNextStageStatus ();
		Assert.Equal (1, PlayerPrefs.GetInt ("status1_19"));
	}

	[Fact]
	public void UnlockAllOpensLockedStagesKeepsClearedOnesAndCountsStayRight ()
	{
		Start ();
		// With one clear, 110 stages are unplayed. UnlockAllStages sets 0 to 1, keeps the 2, and
		// raises level 2's time-unlocked stage to 49.
		PlayerPrefs.SetInt ("status2_3", 2);
		Assert.Equal (1, LevelLockChecker.ClearedCount ());
		Assert.Equal (110, LevelLockChecker.UnplayedStageCount ());
		LevelLockChecker.UnlockAllStages ();
		Assert.Equal (1, PlayerPrefs.GetInt ("status1_1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("status2_3"));
		Assert.True (LevelLockChecker.IsAllUnlockedData ());
		Assert.Equal (49, LevelLockChecker.PreTimeUnlockedStage (2));
		Assert.Equal (1, LevelLockChecker.ClearedCount (2));
	}

	[Fact]
	public void StageNamesParseLevelAndStageAndBadNamesGiveZero ()
	{
		Start ();
		Assert.Equal ((2, 15), xy ("2_15"));
		Assert.Equal ((3, 7), xy ("3_7"));
		Assert.Equal ((0, 0), xy ("Home"));
		Assert.Equal ((0, 0), xy ("UserStage"));
	}

	/// <summary>
	/// Turns the vector into a tuple so Assert.Equal can compare both parts at once.
	/// </summary>
	static (int, int) xy (string name)
	{
		var v = LevelLockChecker.StageIndexVecFromStageName (name);
		return (v.x, v.y);
	}

	[Fact]
	public void RetriesFlagTheFreeHintEveryFifthAndAClearResetsThem ()
	{
		Start ();
		var ads = AllAdManager.Instance;
		// Four retries, then a clear, then one retry leave the flag at 0. Four more retries make
		// five since the clear, and the flag becomes 1.
		for (int i = 0; i < 4; i++) ads.RetryAndInterstitialCheck ();
		LevelLockChecker.PreSceneName = "1_1";
		ads.StageCleared ();
		ads.RetryAndInterstitialCheck ();
		Assert.Equal (0, PlayerPrefs.GetInt ("flag_ShowAlert_FreeHint"));
		for (int i = 0; i < 4; i++) ads.RetryAndInterstitialCheck ();
		Assert.Equal (1, PlayerPrefs.GetInt ("flag_ShowAlert_FreeHint"));
	}

	[Fact]
	public void NoRewardIsShownWhileOneIsLoadingOrShowing ()
	{
		Start ();
		// The first call lands while the reward is still loading and only logs. After 2 seconds it
		// shows, and a call during the show does nothing. The reward pays 2.1 seconds later, and 2
		// seconds after that loading has finished, so the next call shows again.
		AllAdManager.Instance.ShowAdReward_Hint ();
		Assert.True (Printed ("今リワード、ロード中"));
		Assert.False (Printed ("on screen"));
		Run ("wait 2");
		AllAdManager.Instance.ShowAdReward_Hint ();
		Assert.True (Printed ("[MoPub] rewarded video on screen"));
		Log.Clear ();
		AllAdManager.Instance.ShowAdReward_Hint ();
		Assert.False (Printed ("on screen"));
		Run ("wait 2.1");
		Assert.Equal (3, PlayerPrefs.GetInt ("remainHint"));
		Run ("wait 2");
		Assert.False (MoPubAdManager.Instance.IsNowLoading_Reward);
		AllAdManager.Instance.ShowAdReward_Hint ();
		Assert.True (Printed ("[MoPub] rewarded video on screen"));
	}

	[Fact]
	public void ABannerAlreadyLoadedIsNotLoadedAgainUntilDestroyed ()
	{
		Start ("wait 2");
		var mopub = MoPubAdManager.Instance;
		// A second BannerLoad only logs that the banner is loaded; after BannerDestroy it loads
		// again.
		mopub.BannerLoad ();
		Assert.True (Printed ("バナーはすでにロードされてる"));
		Log.Clear ();
		mopub.BannerDestroy ();
		mopub.BannerLoad ();
		Assert.False (Printed ("バナーはすでにロードされてる"));
	}
}
