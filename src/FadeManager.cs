using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades to black on scaled time, loads the scene, then fades back in. A call while fading is ignored.
/// </summary>
public class FadeManager : SingletonMonoBehaviourWithDestroy<FadeManager> {

	[SerializeField]
	private Image fadeImage;
	[SerializeField]
	private float fadeTime = 0.3f;

	public bool IsFading;

	public void LoadLevel (string sceneName) {
		startFade (() => SceneManager.LoadScene (sceneName));
	}

	public void LoadLevel (int sceneIndex) {
		startFade (() => SceneManager.LoadScene (sceneIndex));
	}

	void startFade (System.Action load) {
		if (IsFading) {
			return;
		}
		StartCoroutine (fade (load));
	}

	IEnumerator fade (System.Action load) {
		IsFading = true;
		fadeImage.gameObject.SetActive (true);
		for (float t = 0; t < fadeTime; t += Time.deltaTime) {
			setAlpha (t / fadeTime);
			yield return null;
		}
		setAlpha (1);
		load ();
		yield return null;
		for (float t = fadeTime; t > 0; t -= Time.deltaTime) {
			setAlpha (t / fadeTime);
			yield return null;
		}
		setAlpha (0);
		fadeImage.gameObject.SetActive (false);
		IsFading = false;
	}

	void setAlpha (float a) {
		Color c = fadeImage.color;
		c.a = a;
		fadeImage.color = c;
	}
}
