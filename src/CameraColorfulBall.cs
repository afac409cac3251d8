/*
 * On tall screens, adds an AspectCamera fixed at 9:16 in the Editor scene, or sets the
 * orthographic size to 43 in any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraColorfulBall : MonoBehaviour {

	void Start () {
		float width = Screen.width;
		float height = Screen.height;
		float ratio = height / width;
		// For example, 1080x2340 gives 2.17 and triggers the setting, while 1080x1920 gives 1.78
		// and does not.
		if (ratio > 1.8f) {
			iPhoneXSetting ();
		}
	}

	void iPhoneXSetting () {
		string activeSceneName = SceneManager.GetActiveScene ().name;
		if (activeSceneName == "Editor") {
			AspectCamera aspectCamera = gameObject.AddComponent<AspectCamera> ();
			aspectCamera.aspect.x = 9f;
			aspectCamera.aspect.y = 16f;
			aspectCamera.d = 0.2f;
		} else {
			GetComponent<Camera> ().orthographicSize = 43f;
		}
	}
}
