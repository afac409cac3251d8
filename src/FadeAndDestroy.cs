using UnityEngine;

/// <summary>
/// 切れたかけらを消していく
/// </summary>
public class FadeAndDestroy : MonoBehaviour {

	float fadeTime = 1f;

	void Update () {
		SpriteRenderer sr = GetComponent<SpriteRenderer> ();
		Color c = sr.color;
		c.a -= Time.deltaTime / fadeTime;
		sr.color = c;
		if (c.a <= 0) {
			Destroy (gameObject);
		}
	}
}
