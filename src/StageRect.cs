/*
 * Sets up one button in the stage list. SetStageInfo stores level and stage, shows the cleared
 * check, the number, the difficulty label and the lock, and renames the object to "level_stage".
 * MoveScene later loads the scene of that same name or, for an ad-locked stage, passes the name to
 * OneUnlockManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageRect : MonoBehaviour {

	[SerializeField]
	private Text stageText;
	[SerializeField]
	private Text difText;
	[SerializeField]
	private Text sText;
	[SerializeField]
	private GameObject lockObj;
	[SerializeField]
	private Image lockImage;
	[SerializeField]
	private GameObject check;
	/// <summary>
	/// Indexed by level, so level 1 shows Easy and level 3 shows Hard; index 0 is blank.
	/// </summary>
	string[] difTexts = new string[] {string.Empty, "Easy", "Normal","Hard"};
	//puzzleのレベルと、その中の番号
	public int level;
	public int stage;
	//広告視聴後しか表示できないステージである、という情報
	//一度視聴すると、ステージをStart状態にする。
	public bool isLooked;

	/// <summary>
	/// ステージレクトの初期化
	/// </summary>
	/// <param name="stage">Puzzleのレベルと、その中の番号</param>
	public void SetStageInfo (int _level, int _stage, Color levelColor,int status,bool isNewStage) {
		//プロパティの情報をそのまま、このクラスに設定
		level = _level;
		stage = _stage;
		//ステージクリアしてたら「チェック」をアクティブに
		if (status == 2)
			check.SetActive (true);
		
		//ステージ番号(けど、レベル情報も入ってる)設定
		stageText.text = string.Empty + stage;

		//ステージの始まりだったら、ステージ番号だけじゃなくて、レベルも設定する。
		if(isNewStage) {
			//ステージナンバを紫色に
			stageText.color = levelColor;
			// Only Japanese and English keep the S and difficulty text; other languages blank
			// both.
			if(Application.systemLanguage == SystemLanguage.Japanese || Application.systemLanguage == SystemLanguage.English) {
				//SとEasyを紫色に
				sText.color = levelColor;		
				difText.color = levelColor;
				difText.text = difTexts [level];
			} else {
				sText.text = string.Empty;
				difText.text = string.Empty;
			}
		}

		// isLooked is read here, not passed in, so it must be set before SetStageInfo is called
		// for the lock to show.
		if(isLooked) {
			lockObj.SetActive (true);
		}

		//ステージレクトの名前をステージ番号にする。
		name = GetStageName ();
	}

	public string GetStageName() {
		// Level 2, stage 5 gives "2_5", the same string MoveScene loads as a scene name.
		return level + "_" + stage;
	}

	/// <summary>
	/// 自身を押したら、自身が表すステージへ行く
	/// </summary>
	public void MoveScene () {
		if(!isLooked) {
			SEManager.Instance.Button.Play ();
			// Saves the list's scroll position before the scene changes.
			StageTab.Instance.ScrollContentPosiSave ();
			SceneManager.LoadScene (string.Empty + level + "_" + stage);
		} else {
			OneUnlockManager.Instance.UnlockStageClicked (GetStageName ());
		}
	}

}
