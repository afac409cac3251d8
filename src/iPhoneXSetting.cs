using UnityEngine;

public class iPhoneXSetting : MonoBehaviour {

	[SerializeField]GameObject logo;
	[SerializeField]GameObject[] SlideObjs;

	void Start()
	{
		// Rate is height over width, so tall screens above 1.8 get the bigger logo and a 30 unit
		// shift.
		float width = Screen.width;
		float height = Screen.height;
		float rate = height / width;
		if (rate > 1.8f) {

			if (logo) {
				logo.transform.localScale = new Vector3 (1.5f, 1.5f, 1f);
			}

			foreach (GameObject g in SlideObjs) {
				Vector3 v = g.GetComponent<RectTransform> ().localPosition;

				g.GetComponent<RectTransform> ().localPosition = new Vector3 (v.x - 30f, v.y, v.z);
			}



		}
	}
}
