using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class EditButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//エディットボタンに設置できる条件
		//1_1クリアしてて
		if(PlayerPrefs.GetInt("status1_1",0)==2) {
			//エディットボタンが押されたことない
			if(PlayerPrefs.GetInt("isPushedEditButton",0)==0) {
				gameObject.AddComponent<UnlockButtonAnim> ();
			}
		}


	}

	/// <summary>
	/// エディットボタンを押したので、なくす
	/// </summary>
	public void Pressed() {
		PlayerPrefs.SetInt ("isPushedEditButton", 1);
	}

}
