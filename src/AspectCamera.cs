using UnityEngine;

/// <summary>
/// Keeps the camera's view at aspect x:y, centred, above the bottom d of the screen.
/// </summary>
public class AspectCamera : MonoBehaviour {

	public Vector2 aspect = new Vector2 (9f, 16f);
	public float d;

	void Update () {
		float h = 1f - d;
		float width = aspect.x / aspect.y * h * Screen.height / Screen.width;
		float height = h;
		if (width > 1f) {
			height = h / width;
			width = 1f;
		}
		GetComponent<Camera> ().rect = new Rect ((1f - width) / 2f, d + (h - height) / 2f, width, height);
	}
}
