/*
 * In Awake, shows Logo_KR on Korean devices and Logo_EN for every other language, hiding Logo_EN
 * first.
 */
using UnityEngine;

public class TitleLocalizer : MonoBehaviour {
	[SerializeField]
	private GameObject Logo_EN;
	[SerializeField]
	private GameObject Logo_KR;

	void Awake () {
		Logo_EN.SetActive (false);
		switch (Application.systemLanguage) {
		//Engrish
		case SystemLanguage.Japanese:
			Logo_EN.SetActive (true);
			break;
		case SystemLanguage.English:
			Logo_EN.SetActive (true);
			break;
		//ハングル
		case SystemLanguage.Korean:
			Logo_KR.SetActive (true);
			break;
		default:
			Logo_EN.SetActive (true);
			break;
		}
	}


}
