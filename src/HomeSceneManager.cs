/*
 * On the home scene, destroys any object named Ball_Colorful and then loads the banner ad.
 */
using UnityEngine;

public class HomeSceneManager : MonoBehaviour {

	void Start () {
		GameObject ball = GameObject.Find ("Ball_Colorful");
		if (ball) {
			Destroy (ball);
		}

		//Homeシーンになったらバナーをロード
		MoPubAdManager.Instance.BannerLoad ();
	}
	
}
