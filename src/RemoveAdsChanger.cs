/*
 * Shows the Japanese, Korean or English remove-ads art by device language; EN is hidden first and
 * reactivated only in the fallback branch.
 */
using UnityEngine;

public class RemoveAdsChanger : MonoBehaviour {
	[SerializeField]
	private GameObject JP;
	[SerializeField]
	private GameObject EN;
	[SerializeField]
	private GameObject KR;

	// Use this for initialization
	void Start () {
		EN.SetActive (false);
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			JP.SetActive (true);
		} else if(Application.systemLanguage == SystemLanguage.Korean){
			KR.SetActive (true);
		} else {
			EN.SetActive (true);
		}
	}

}
