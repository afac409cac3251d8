using UnityEngine;

public class BackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so the button stays visible unless nowIndex is exactly 3.
		int index = PlayerPrefs.GetInt("nowIndex");
		if (index == 3) {
			gameObject.SetActive (false);
		}
	}
}
