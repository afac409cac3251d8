using UnityEngine;

/// <summary>
/// アプリに戻ってきたらギフトを出す
/// </summary>
public class AppStoping : MonoBehaviour {

	public GameObject GiftCanvas;

	void OnApplicationPause (bool paused) {
		if (!paused) {
			GiftCanvas.SetActive (true);
		}
	}
}
