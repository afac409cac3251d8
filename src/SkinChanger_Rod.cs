/*
 * Holds inspector fields and a four-entry rod label table, with no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkinChanger_Rod : MonoBehaviour {

	[SerializeField]bool cantCut;
	[SerializeField]int  rodSizeIndex;

	string[] rodText = new string[4] {
		"2_5","3","5","8"
	};


}
