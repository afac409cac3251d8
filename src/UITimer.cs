/*
 * An alert panel: Popup shows it, and CountDownStart shows the remaining seconds, e.g. 10 down to
 * 1, one per second, then hides it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 秒読みつきのアラート
/// </summary>
public class UITimer : MonoBehaviour {

	[SerializeField]
	private Text countText;
	[SerializeField]
	private int seconds = 10;

	public void Popup () {
		gameObject.SetActive (true);
	}

	public void CountDownStart () {
		StartCoroutine (countDown ());
	}

	IEnumerator countDown () {
		for (int remain = seconds; remain > 0; remain--) {
			countText.text = string.Empty + remain;
			// Real time, so the count runs even while time is paused.
			yield return new WaitForSecondsRealtime (1f);
		}
		CloseAlert ();
	}

	public void CloseAlert () {
		gameObject.SetActive (false);
	}
}
