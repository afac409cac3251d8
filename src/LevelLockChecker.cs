/*
 * Holds the stage progress rules over PlayerPrefs keys "status<level>_<stage>" and
 * "timeUnlocked<level>_<stage>". In the status key, 1 is set on unlock and 2 is what these checks
 * count as cleared. Stage names look like "<level>_<stage>", and StageIndexVecFromStageName parses
 * them into a Vector2Int. PreSceneName, the stage just played, feeds AblePreNext, NextSceneName
 * and NextStageName. Stages up to 18 pass the time check, and later stages need their timeUnlocked
 * flag. The "unlocked" key lets AblePreNext and PreTimeUnlockedStage skip the time checks.
 */
using System;
using UnityEngine;

public static class LevelLockChecker
{
	public static string PreSceneName = string.Empty;
	/// <summary>
	/// Holds the last stage number for each level, indexed 1 to 3. Index 0 is a placeholder that
	/// the level loops skip.
	/// </summary>
	public static int[] LastStageIndexes = new int[4] { 0, 24, 49, 38 };

	public static bool IsNextStageCleared()
	{
		int nextStatus = PlayerPrefs.GetInt ("status" + NextSceneName());
		if (nextStatus == 2) {

			return true;
		} else {
			return false;
		}
	}
	public static bool DoesNotExistStage(int level, int stage)
	{
		
		// Only the upper bound is checked: level 1 stage 25 gives true because 25 > 24.
		return stage > LastStageIndexes[level];
	}
	public static bool IsLastStage(string stageName)
	{
		 Vector2Int levelStage = StageIndexVecFromStageName (stageName);
		return LastStageIndexes[levelStage.x] == levelStage.y;
	}
	public static bool IsAvailable(string stageName)
	{
		Vector2Int levelStage = StageIndexVecFromStageName (stageName);

		return IsAvailable (levelStage.x,levelStage.y);
	}
	public static bool IsAvailable(int level , int stage )
	{
		// Stages 1, 7, 13, 19 and so on open each block of six and return true, and every stage
		// above 18 returns true. Any other stage needs the previous one cleared: level 2 stage 8
		// needs status2_7 == 2.
		if (stage % 6 == 1) return true;
		if (stage > 18) {
			return true;
		}

		int preStatus = PlayerPrefs.GetInt ("status"+level+"_" + (stage-1)) ;
		if (preStatus == 2) {
			return true;
		} else {
			return false;
		}

	}

	public static Vector2Int StageIndexVecFromStageName(string stageName)
	{
			int _level=0;
			int _stageNum=0;
			try {
				// The level is the first character and the stage is the digits after index 2:
				// "1_5" gives (1,5), "2_15" gives (2,15), "3_100" gives (3,100). Any other length,
				// or a failed parse, leaves the unparsed values at 0.
				if (stageName.Length == 3) {
					_level = int.Parse (stageName.Substring (0, 1));
					_stageNum = int.Parse (stageName.Substring (2, 1));
				} else if (stageName.Length == 4) {
					_level = int.Parse (stageName.Substring (0, 1));
					_stageNum = int.Parse (stageName.Substring (2, 2));
				} else if (stageName.Length == 5) {
					_level = int.Parse (stageName.Substring (0, 1));
					_stageNum = int.Parse (stageName.Substring (2, 3));
				} 
			} catch (FormatException e) {
				Debug.Log ("数値変換エラー" + e);
			}

		return new Vector2Int (_level , _stageNum);
	}

	public static bool AblePreNext()
	{
		if (PreSceneName == string.Empty) {
			return false;
		}
		if (IsLastStage (PreSceneName)) {
			return false;
		}

		if (IsAllUnlockedData ()) {
			return true;
		}

		Vector2Int levelStage = StageIndexVecFromStageName (PreSceneName);

		// A next stage above 18 is not offered until its timeUnlocked flag is set.
		if (!IsTimeUnlockedStage (levelStage.x, levelStage.y + 1)) {
			return false;
		}

		return true;
	}
	public static bool AblePreNext_InStage()
	{
		if (PreSceneName == string.Empty) {
			return false;
		}
		if (IsLastStage (PreSceneName)) {
			return false;
		}

		if (IsAllUnlockedData ()) {
			return true;
		}

		Vector2Int levelStage = StageIndexVecFromStageName (PreSceneName);

		if (!IsTimeUnlockedStage (levelStage.x, levelStage.y + 1)) {
			return false;
		}

		// Inside a stage, the next stage must also already have a status or pass IsAvailable.
		if (PlayerPrefs.GetInt ("status" + NextStageName ()) == 0 && !IsAvailable (levelStage.x, levelStage.y + 1)) {
			return false;
		}

		return true;
	}
	public static string NextSceneName()
	{
		Vector2Int levelStage = StageIndexVecFromStageName (PreSceneName);

		if (!AblePreNext ()) {
			// When the next stage is time-locked, play moves to stage 1 of the following level.
			// For example, "1_24" with timeUnlocked1_25 unset gives "2_1". Level 3 goes to "Home"
			// instead.
			if (levelStage.x < 3 && !IsTimeUnlockedStage (levelStage.x, levelStage.y + 1)) { return (levelStage.x + 1) + "_" + 1; }
			return "Home";
		}

		return levelStage.x + "_" + (levelStage.y + 1);
	}

	public static void UnlockAllStages()
	{
		for (int level = 1; level < 4; level++) {
			for (int stageIndex = 1; stageIndex < 300; stageIndex++) {
				// Only unset stages are raised to 1, so cleared stages keep status 2.
				if (PlayerPrefs.GetInt ("status" + level + "_" + stageIndex) == 0) {
					PlayerPrefs.SetInt ("status" + level + "_" + stageIndex , 1);
				}
			}
		}

		PlayerPrefs.SetString ("preNewStage1" , string.Empty);
		PlayerPrefs.SetString ("preNewStage2" , string.Empty);
		PlayerPrefs.SetString ("preNewStage3" , string.Empty);

		// IsAllUnlockedData reads this flag back.
		PlayerPrefs.SetInt ("unlocked", 1);

		PlayerPrefs.Save ();
	}
	public static bool IsTimeUnlockedStage(int level, int stage)
	{

		if (stage <= 18) {
			return true;
		}
		int timeStatus = PlayerPrefs.GetInt ("timeUnlocked"+level+"_" + stage , 0);

		return timeStatus == 1;
	}

	public static int PreTimeUnlockedStage(int level)
	{
		if (IsAllUnlockedData ()) {
			return LastStageIndexes [level];
		}

		// Scans up from stage 19 for the first stage without a flag and returns the one before it.
		// Flags on 19 and 20 give 20, and no flags give 18.
		for (int stage = 19; stage < 1000; stage++) {
			int TimeUnlockedCheck = PlayerPrefs.GetInt ("timeUnlocked" + level + "_" + stage, 0);

			if (TimeUnlockedCheck == 0) {
				return stage - 1;
			}
		}

		return 18;
	}

	public static bool IsAllUnlockedData()
	{
		int allUnlocked = PlayerPrefs.GetInt ("unlocked",0);
		return allUnlocked == 1;
	}
	public static bool HasFinishedTimeUnlocked()
	{
		for (int level = 1; level < 4; level++) {
			// Checks only the last stage of each of levels 1 to 3.
			int TimeUnlockedCheck = PlayerPrefs.GetInt ("timeUnlocked"+level+"_" + LastStageIndexes[level], 0);

			if (TimeUnlockedCheck == 0) {
				return false;
			}
		}

		return true;
	}
	public static bool IsNotAdEnabled()
	{
		int notAd = PlayerPrefs.GetInt ("IsNotAdEnabled",0 );
		return notAd==1;
	}

	public static void UnlockNextStageStatus()
	{
		PlayerPrefs.SetInt ("status" + NextStageName() , 1);
	}

	public static string NextStageName()
	{
		Vector2Int levelStage = StageIndexVecFromStageName (PreSceneName);

		return levelStage.x + "_" + (levelStage.y + 1);
	}
	public static bool IsSteam = false;

	public static bool hasInfinityHints()
	{

		int remain = PlayerPrefs.GetInt ("remainHint", SpriteSlicer2DDemoManager.HINT_MAX);
		// A missing key falls back to HINT_MAX, and any count above 1000 is treated as unlimited.
		return remain > 1000; 
	}

	public static bool IsAbleToSkip()
	{
		// True when the next stage passes the time checks but is not yet playable. An example is
		// leaving "1_3" uncleared while 1_4 still has status 0.
		return AblePreNext () && !AblePreNext_InStage ();
	}

	public static int UnplayedStageCount()
	{
		int count = 0;
		for (int level = 1; level < 4; level++) {
			// Counts stages 1 through the level's last stage, so 111 in total over the three
			// levels.
			for (int s = 0; s < LastStageIndexes [level]; s++) {
				int status = PlayerPrefs.GetInt ("status" + level + "_" + (s + 1));
				if (status != 2) {
					count++;
				}
			}
		}

		Debug.Log ("まだクリアしてないステージが" + count + "あるよ");
		return count;
	}
	public static int ClearedCount()
	{
		int sum = 0;
		for (int level = 1; level < 4; level++) {
			sum += ClearedCount (level);
		}

		return sum;
	}
	public static int ClearedCount(int level)
	{
		int count = 0;
		for (int stageIndex = 0; stageIndex < LastStageIndexes[level]; stageIndex++) {
			// Only status 2 counts, over the same stage range as UnplayedStageCount.
			if (PlayerPrefs.GetInt ("status" + level + "_" + (stageIndex + 1) , 0) == 2) {
				count++;
			}
		}
		return count;
	}
}
