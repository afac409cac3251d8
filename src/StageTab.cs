/*
 * Ties the home stage list's horizontal scroll to three tabs. Each frame, TabUpdate derives the
 * tab from content's x against the stage sets' positions, and when the tab changes it slides the
 * under-bar and recolours the background material. ChangeTab tweens content to a set, and
 * CantChangeColor pauses this tracking for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageTab : SingletonMonoBehaviour<StageTab> {

	/// <summary>
	/// ステージのタブに従って、ステージのリストをここにいれて操る
	/// </summary>
	public GameObject[] StageSetList = new GameObject[3];
	/// <summary>
	/// タブの下にあるバーをここにいれて動かす
	/// </summary>
	[SerializeField]
	private GameObject underBar;
	/// <summary>
	/// タブの下にあるバーのXの位置をIndexによってかえるためのリスト
	/// </summary>
	[SerializeField]
	private List<float> UnderBarXSet;
	[SerializeField]
	private ScrollRect_Home srh;
	[SerializeField]
	private GameObject content;
	/// <summary>
	/// 0 お気に入りタブ
	/// 1 各エリアタブ
	/// 2 違うやつ
	/// </summary>
	private int currentTabIndex;
	/// <summary>
	/// 背景の色を変えるためのマテリアル
	/// </summary>
	[SerializeField]
	private Material bgShader;

	private int count = 0;
	/// <summary>
	/// While true, TabUpdate returns at once, freezing both the tab and the colour.
	/// </summary>
	private bool cantChangeColorTime = false;

	// Update is called once per frame
	void Update () {
		TabUpdate ();
	}

	/// <summary>
	/// 色を長い間固定するアレ
	/// </summary>
	public void CantChangeColor () {
		StartCoroutine (cantChangeColor());
	}
	private IEnumerator cantChangeColor () {
		cantChangeColorTime = true;
		yield return new WaitForSecondsRealtime (0.5f);
		cantChangeColorTime = false;
	}

	public void TabUpdate () {
		if (cantChangeColorTime) {
			return;
		}
		float currentX = content.transform.localPosition.x;
		// Thresholds sit 20 units past each set; with set 1 at x 1000, a content x above -1020
		// means tab 0.
		if (currentX > -StageSetList [1].transform.localPosition.x - 20) {
			if (currentTabIndex != 0) {
				currentTabIndex = 0;
				underBar.transform.DOLocalMoveX (UnderBarXSet [0], 0.3f);
				// The colour index is the tab index plus one, so tab 0 uses LevelColors[1].
				StartCoroutine (waitAndChangeColor (1));
			}
		} else if (currentX > -StageSetList [2].transform.localPosition.x - 20) {
			if (currentTabIndex != 1) {
				currentTabIndex = 1;
				underBar.transform.DOLocalMoveX (UnderBarXSet [1], 0.3f);
				StartCoroutine (waitAndChangeColor (2));
			}
		} else {
			if (currentTabIndex != 2) {
				currentTabIndex = 2;
				underBar.transform.DOLocalMoveX (UnderBarXSet [2], 0.3f);
				StartCoroutine (waitAndChangeColor (3));
			}
		}
	}

	IEnumerator waitAndChangeColor(int index) {
		yield return new WaitForSecondsRealtime (0f);
		bgShader.SetColor("_ColorOther",TitleSetting.Instance.LevelColors[index]);
	}

	/// <summary>
	/// 0 タブ
	/// 1 LEVEL タブ
	/// 2 ちがう奴のタブ
	/// </summary>
	public void ChangeTab (int tabIndex) {
		SEManager.Instance.Click.Play ();
		srh.StopMovement ();

		//アンダーバーの移動
		underBar.transform.DOLocalMoveX (UnderBarXSet [tabIndex], 0.3f);

		// The extra 40 puts content 20 units beyond the -20 threshold, so TabUpdate then settles
		// on the same tab; with set 1 at x 1000, content moves to -1040.
		float moveX = -StageSetList[tabIndex].transform.localPosition.x - 40;
		//content自体のPosiを移動させる。
		content.transform.DOLocalMoveX (moveX, 0.3f);
	}

	/// <summary>
	/// ステージの移動先から戻った時に、登録された場所からスタートする。
	/// </summary>
	public void ScrollContentPosiSave () {
		// The key includes this object's name, so each StageTab saves its own position.
		PlayerPrefs.SetFloat ("scrpllRectX_" + gameObject.name, srh.content.anchoredPosition.x);
	}

}
