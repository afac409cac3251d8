using UnityEngine;

/// <summary>
/// Editor シーン
/// </summary>
public class StageEdditorManager : SingletonMonoBehaviour<StageEdditorManager> {

	public bool IsBackLoading;
	/// <summary>
	/// The stage's SpriteSlicer2DDemoManager, which turns itself off in Awake in the editor.
	/// </summary>
	[SerializeField]
	private GameObject stage;

	public void PlayButtonPressed () {
		stage.SetActive (true);
		UserStageManager.Instance.CurrentPossibleCut = SpriteSlicer2DDemoManager.Instance.possibleCount;
	}

	public void BackButtonPressed () {
		IsBackLoading = true;
		FadeManager.Instance.LoadLevel ("Home");
	}

	/// <summary>
	/// 切れない場所だったので、回数を戻す
	/// </summary>
	public void CantCutAlert () {
		SpriteSlicer2DDemoManager.Instance.ChangeRemainBefore ();
	}
}
