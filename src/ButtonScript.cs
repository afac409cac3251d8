using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージのボタン類 (Prefabs/Buttons)
/// </summary>
public class ButtonScript : MonoBehaviour {

	[SerializeField]
	private Text remainCutText;
	public Text remainHintText;
	[SerializeField]
	private GameObject hintPanel;
	public GameObject reviewPanel;
	public GameObject button_retry_center;

	void Start () {
		UpdateHint (PlayerPrefs.GetInt ("remainHint", SpriteSlicer2DDemoManager.HINT_MAX));
	}

	public void UpdateText (int remainCut) {
		remainCutText.text = string.Empty + remainCut;
	}

	public void UpdateHint (int remainHint) {
		remainHintText.text = string.Empty + remainHint;
	}

	public void ShowHint () {
		hintPanel.SetActive (true);
	}

	/// <summary>
	/// もう切れない時
	/// </summary>
	public void CantCutAction () {
		SEManager.Instance.Mistake.Play ();
		SpriteSlicer2DDemoManager.Instance.PawnRestButton ();
	}

	/// <summary>
	/// Escape: nothing while cleared or fading; closes the open hint first.
	/// </summary>
	public bool EspCheck_InGame () {
		if (SpriteSlicer2DDemoManager.Instance.IsBallBumped || FadeManager.Instance.IsFading) {
			return false;
		}
		if (hintPanel.activeSelf) {
			hintPanel.SetActive (false);
			return false;
		}
		return true;
	}
}
