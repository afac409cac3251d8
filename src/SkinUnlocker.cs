/*
 * Decides which ball skins are unlocked and builds their progress text. Cleared-stage counts are
 * read once in Awake, so later clears show only after this object is created again. An empty
 * UnlockText means unlocked. The text helpers also switch between the check icon for stage goals
 * and the time icon for waits, so the icon left showing belongs to the last index asked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class SkinUnlocker : MonoBehaviour {

	int clearedCount_sum;
	int stageSum;
	[SerializeField]TimeKeeper_Skin timeKeeper_Skin;
	[SerializeField]GameObject checkImage;
	[SerializeField]GameObject timeImage;

	int[] ClearedCount = new int[4];
	void Awake()
	{
		for (int i = 1; i < 4; i++) {
			ClearedCount [i] = LevelLockChecker.ClearedCount (i);
			clearedCount_sum += ClearedCount [i];
		}
		// Sum includes the placeholder at index 0: 0 + 24 + 49 + 38 = 111.
		stageSum = LevelLockChecker.LastStageIndexes.Sum ();
	}
	public bool CheckIsUnlocked_Ball (int index)
	{
		return UnlockText (index) == string.Empty;
	}

	public string UnlockText(int index)
	{
		// Index 0 and every index past 19 need nothing. The others use total stages cleared,
		// stages cleared in one level, or hours waited since the stored start time.
		if (index == 0) {
			return string.Empty;
		} else if (index == 1) {
			return sumText (3);
		} else if (index == 2) {
			return sumText (5,1);
		} else if (index == 3) {
			return timeText (3);
		} else if (index == 4) {
			return sumText (12);
		} else if (index == 5) {
			return sumText (15,1);
		} else if (index == 6) {
			return timeText (24);
		} else if (index == 7) {
			return sumText (5,2);
		} else if (index == 8) {
			return sumText (25);
		} else if (index == 9) {
			return timeText (48);
		} else if (index == 10) {
			return sumText (15,2);
		} else if (index == 11) {
			return sumText (40);
		} else if (index == 12) {
			return timeText (72);
		} else if (index == 13) {
			return sumText (5,3);
		} else if (index == 14) {
			return sumText (60);
		} else if (index == 15) {
			return timeText (100);
		} else if (index == 16) {
			return sumText (15,3);
		} else if (index == 17) {
			return sumText (80);
		} else if (index == 18) {
			return sumText (100);
		} else if (index == 19) {
			return sumText (111);
		} else {
			return string.Empty;
		}
	}
	private string sumText(int goal)
	{
		if (clearedCount_sum >= goal) {
			return string.Empty;
		} else {

			checkImage.SetActive (true);
			timeImage.SetActive (false);

			// For example, 7 cleared against a goal of 12 gives "7/12".
			return clearedCount_sum + "/" + goal;
		}
	}
	private string sumText(int goal , int level)
	{
		if (ClearedCount [level] >= goal) {
			return string.Empty;
		} else {

			checkImage.SetActive (true);
			timeImage.SetActive (false);
			// For example, "3/5 (Lv.2)".
			return ClearedCount [level] + "/" + goal + " (Lv." + level +")";
		}
	}
	string timeText(int hour)
	{
		checkImage.SetActive (false);
		timeImage.SetActive (true);
		// Returns empty once the wait has passed, which makes the skin count as unlocked.
		return timeKeeper_Skin.RemainText (hour);
	}
}
