/*
 * Builds Home's stage lists: Start and each ContentsSet call empty the list of each level 1 to 3
 * under StageTab and refill it with one prefab per visible stage, set up with its saved status,
 * lock flag, level colour and a star count from the sheet.
 */
using UnityEngine;

/// <summary>
/// Home のステージリストを作る
/// </summary>
public class TitleSetting : SingletonMonoBehaviour<TitleSetting> {

	/// <summary>
	/// Indexed by level 1..3; slot 0 is unused.
	/// </summary>
	public Color[] LevelColors = new Color[4];
	[SerializeField]
	private GameObject stageRectPrefab;
	[SerializeField]
	private Entity_Sheet1 sheet;

	void Start () {
		ContentsSet ();
	}

	/// <summary>
	/// レベルごとに、見せられるステージまでのリストを作り直す
	/// </summary>
	public void ContentsSet () {
		for (int level = 1; level < 4; level++) {
			Transform list = StageTab.Instance.StageSetList [level - 1].transform;
			foreach (Transform child in list) {
				Destroy (child.gameObject);
			}
			// Visible stages stop at the smaller bound, e.g. a last stage of 30 and a
			// time-unlocked bound of 12 show stages 1 to 12.
			int last = Mathf.Min (LevelLockChecker.LastStageIndexes [level], LevelLockChecker.PreTimeUnlockedStage (level));
			for (int stage = 1; stage <= last; stage++) {
				GameObject rect = Instantiate (stageRectPrefab, list);
				int status = PlayerPrefs.GetInt ("status" + level + "_" + stage);
				StageRect stageRect = rect.GetComponent<StageRect> ();
				// Locked only when never played (status 0, also the default with no saved key) and
				// not available.
				stageRect.isLooked = status == 0 && !LevelLockChecker.IsAvailable (level, stage);
				stageRect.SetStageInfo (level, stage, LevelColors [level], status, stage == 1);
				rect.GetComponent<StageFrame> ().StageFrameSetup (stageRect.GetStageName (), diff (level, stage), LevelColors [level]);
			}
		}
	}

	/// <summary>
	/// 星の数。シートはレベルごと、行の index がステージ番号。なければ 0
	/// </summary>
	int diff (int level, int stage) {
		// A level that has no sheet gets 0 stars.
		if (sheet.sheets.Count < level) {
			return 0;
		}
		foreach (Entity_Sheet1.Param param in sheet.sheets [level - 1].list) {
			if (param.index == stage) {
				return param.diff;
			}
		}
		return 0;
	}
}
