/*
 * Shrinks the object by its horizontal distance from x = 0, in edit mode as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StageBig : MonoBehaviour {

	void Update () {
		// For example, x = 30 gives 0.7 and a final scale of 0.91; from |x| = 60 onward the 0.4
		// floor gives 0.52.
		float scale = 1f - Mathf.Abs (transform.position.x/100f);
		scale = Mathf.Max (0.4f,scale);
		transform.localScale = Vector3.one * scale * 1.3f;
	}
}
