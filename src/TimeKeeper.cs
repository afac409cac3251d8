using UnityEngine;

/// <summary>
/// Home: the time-unlock reward opens, in each level, the next stage after the time-unlocked ones.
/// </summary>
public class TimeKeeper : SingletonMonoBehaviour<TimeKeeper> {

	public void FinishTimer () {
		for (int level = 1; level < 4; level++) {
			int stage = LevelLockChecker.PreTimeUnlockedStage (level) + 1;
			if (!LevelLockChecker.DoesNotExistStage (level, stage)) {
				PlayerPrefs.SetInt ("timeUnlocked" + level + "_" + stage, 1);
			}
		}
		PlayerPrefs.Save ();
		TitleSetting.Instance.ContentsSet ();
	}
}
