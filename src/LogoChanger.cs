/*
 * Picks the title logo from the device language in Start. Seven languages hide logo_eng and show
 * their own logo, while Japanese, English, French and any other language leave every logo as set
 * in the scene.
 */
using UnityEngine;

public class LogoChanger : MonoBehaviour {
	[SerializeField]
	private GameObject logo_eng;

	[SerializeField]
	private GameObject logo_ara;
	[SerializeField]
	private GameObject logo_chi_sim;
	[SerializeField]
	private GameObject logo_chi_tra;
	[SerializeField]
	private GameObject logo_ger;
	[SerializeField]
	private GameObject logo_kor;
	[SerializeField]
	private GameObject logo_rus;
	[SerializeField]
	private GameObject logo_spa;

	// Use this for initialization
	void Start () {
		logoChange ();
	}

	void logoChange () {
		// Each localized case turns logo_eng off before turning its own logo on, so only those two
		// objects change; the other localized logos are not touched.
		switch (Application.systemLanguage){
			case SystemLanguage.Japanese : break;
			case SystemLanguage.English : break;
			case SystemLanguage.Arabic:
				logo_eng.SetActive (false);
				logo_ara.SetActive (true);
				break;
			case SystemLanguage.Spanish:
				logo_eng.SetActive (false);
				logo_spa.SetActive (true);
				break;
			case SystemLanguage.German:
				logo_eng.SetActive (false);
				logo_ger.SetActive (true);
				break;
			case SystemLanguage.French : break;
			case SystemLanguage.Russian:
				logo_eng.SetActive (false);
				logo_rus.SetActive (true);
				break;
			case SystemLanguage.Korean:
				logo_eng.SetActive (false);
				logo_kor.SetActive (true);
				break;
			case SystemLanguage.ChineseSimplified:
				logo_eng.SetActive (false);
				logo_chi_sim.SetActive (true);
				break;
			case SystemLanguage.ChineseTraditional:
				logo_eng.SetActive (false);
				logo_chi_tra.SetActive (true);
				break;
			default : break;
		}
	}
}
