/*
 * Loads a scene by name, playing the click sound first only when an SEManager instance exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour {

	public void LoadScene (string sceneName) {
		if (SEManager.Instance) {
			SEManager.Instance.Click.Play ();
		}
		SceneManager.LoadScene (sceneName);
	}
}
