/*
 * Restores the stage list's horizontal scroll on start from a PlayerPrefs float keyed by
 * StageTab's object name; with nothing saved, x stays.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Home のステージ一覧。戻ってきた時、StageTab が保存した位置から始める
/// </summary>
public class ScrollRect_Home : ScrollRect {

	protected override void Start () {
		base.Start ();
		string key = "scrpllRectX_" + StageTab.Instance.gameObject.name;
		content.anchoredPosition = new Vector2 (PlayerPrefs.GetFloat (key, content.anchoredPosition.x), content.anchoredPosition.y);
	}
}
