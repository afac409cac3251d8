/*
 * Fills a stage frame with its name and a row of difficulty stars, reusing the star children under
 * starParent.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageFrame : MonoBehaviour {

	[SerializeField]
	private Text stageNameText;
	[SerializeField]
	private Transform starParent;

	/// <summary>
	/// ステージフレームの初期化
	/// </summary>
	/// <param name="stageName">ステージ名</param>
	/// <param name="diff">星の数　=　難易度</param>
	public void StageFrameSetup (string stageName,int diff,Color starColor) {
		//ステージ名設置
		stageNameText.text = stageName;
		//Star一括OFF
		foreach (Transform child in starParent) {
			child.gameObject.SetActive (false);
		}
		// Stars are reset first so a reused frame drops old ones; diff 2 turns on children 0 and 1
		// in starColor, and diff 0 leaves all of them hidden.
		for (int index = 0; index < diff; index++) {
			//diffの数分Onにして
			starParent.GetChild (index).gameObject.SetActive (true);
			//難易度ごとに色設置
			starParent.GetChild (index).GetComponent<Image> ().color = starColor;
		}
	}
}
