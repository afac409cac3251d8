/*
 * Runs one slicing stage: it is the scene's singleton, spawns the shared managers and button UI,
 * turns mouse drags into cuts, and handles navigation and hints. A press records the start point
 * and shows the guide dots and line; holding slows time to half and tracks the end point; release
 * restores time and slices the sprites the segment crosses, counting a cut only when something was
 * sliced. Fragments from a slice are moved to z = -1 and optionally faded, and the result list is
 * cleared every frame. The scene index saved in Awake drives NextScene, BackScene and ResetScene,
 * and every navigation method does nothing once IsBallBumped is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpriteSlicer2DDemoManager : MonoBehaviour
{
	public static SpriteSlicer2DDemoManager Instance;

	public bool m_FadeFragments = false;
	/// <summary>
	/// PlusCount lowers it and turns off isCutEnable at zero or below.
	/// </summary>
	[SerializeField]public int possibleCount = 0; //何回切れるか
	[HideInInspector]public int CutCount = 0; //何回切ったか
	[SerializeField]public GameObject inputSupporter; //展開するやつ
	[SerializeField]public bool inEditor = false; //テスト用かどうか
	private Transform startDot;
	private Transform endDot;
	private LineRenderer line;
	public bool isClearedScene = false;
	public bool IsStartScene = false;
	[HideInInspector]public GameObject Buttons;
	[HideInInspector]public ButtonScript buttonScript;
	public bool OkDuration;
	
	/// <summary>
	/// Filled by SpriteSlicer2D.SliceAllSprites on release and cleared at the end of every Update.
	/// </summary>
	private List<SpriteSlicer2DSliceInfo> m_SlicedSpriteInfo = new List<SpriteSlicer2DSliceInfo>();

	public float m_MouseRecordInterval = 0.05f;
	public int m_MaxMousePositions = 5;

	[SerializeField]bool isFirstScene = false;
	[SerializeField]GameObject hand;

	public bool IsBallBumped = false;
	public bool isCutEnable = true;

	bool isFirstCut = true;

	Text hintRemainText;

	Vector3 cutStartVec = Vector3.zero;
	Vector3 cutEndVec = Vector3.zero;

	public bool MenuShowing;
	public bool StoreShowing;

	public bool isHintInfinity;

	public bool IsCantCutArea;

	//-------------------------------------　Methods　-------------------------------------

	void Awake()
	{
		// Set first, so Instance is available even when Awake returns early below.
		Instance = this;

		GameObject AllAdManager = (GameObject)Resources.Load ("Prefabs/AllAdManager");
		Instantiate (AllAdManager);

		GameObject FadeManager = (GameObject)Resources.Load ("Prefabs/FadeManager");
		Instantiate (FadeManager);

		GameObject BGM = (GameObject)Resources.Load ("Prefabs/BGM");
		Instantiate (BGM);

		GameObject sem = (GameObject)Resources.Load ("Prefabs/SEManager");
		Instantiate (sem);

		GameObject Canvas_ScreenShot = (GameObject)Resources.Load ("Prefabs/Canvas_ScreenShot");
		Instantiate (Canvas_ScreenShot);

		// Editor-test and cleared scenes stop here after the shared prefabs are spawned, so
		// nowIndex and preStageIndex keep the previous stage's values.
		if (inEditor) {
			gameObject.SetActive (false);
			return;
		}
		if(isClearedScene)
		{enabled = false;
			return;}

		// Read later by NextScene, BackScene and ResetScene to choose which build index to load.
		PlayerPrefs.SetInt ("nowIndex", SceneManager.GetActiveScene().buildIndex);
		PlayerPrefs.SetString ("preStageIndex", SceneManager.GetActiveScene ().name);
	}

	void OnEnable()
	{
		buttonsSetting ();
	}

	public void MoveWhiteDot(bool isStart,Vector3 v)
	{
		if (isStart) {
			startDot.position = v;
		} else {
			endDot.position = v;
		}
	}

	public void PlusCount()
	{
		isFirstScene = false;
		
		Destroy (hand);
		SEManager.Instance.Cut.Play ();
		if (IsStartScene && isFirstCut) {
			
			print	("StartFirstCut");
			isFirstCut = false;
			StartSceneManager.Instance.MoveCutStartUnder ();
			Destroy (GameObject.Find ("Canvas/Hand"));
		}
		CutCount++;

		possibleCount--;
		UpdateText ();

		if (possibleCount <= 0) {
			isCutEnable = false;
		}
	}

	void buttonsSetting()
	{
		GameObject canvas = GameObject.Find ("Canvas");
		// Without a Canvas nothing below runs, so buttonScript, the input supporter, the dots and
		// the line stay unset, and Update depends on the dots and line.
		if (!canvas) {
			print		("Canvas がない！");
			return;
		}
		GameObject Prefab = (GameObject)Resources.Load ("Prefabs/Buttons");
		Buttons = Instantiate (Prefab, canvas.transform);
		buttonScript = Buttons.GetComponent<ButtonScript> ();
		Canvas canvasCom = canvas.GetComponent<Canvas> ();
		canvasCom.renderMode = RenderMode.ScreenSpaceCamera;
		canvasCom.worldCamera = Camera.main;
		canvasCom.sortingOrder = 999;
		 if(IsStartScene)
		{
			Buttons.SetActive(false);
			 
	}
		else
		{
		float width = Screen.width;
		float height = Screen.height;
		// e.g. 1125 by 2436 gives about 2.17, above 1.8, so iPhoneXSetting runs, while 1080 by
		// 1920 gives 1.78 and does not.
		float ratio = height / width;

			if (ratio > 1.8f && !inEditor) {
			iPhoneXSetting ();
		}
			GameObject Prefab2 = (GameObject)Resources.Load ("Prefabs/BackGround");
			Instantiate (Prefab2);
		}

		buttonScript.UpdateText (possibleCount);
		// The serialized prefab reference is replaced by its scene instance, whose first three
		// children must be the start dot, end dot and a LineRenderer.
		inputSupporter = Instantiate (inputSupporter);
		inputSupporter.SetActive (false);
		startDot = inputSupporter.transform.GetChild (0);
		endDot = inputSupporter.transform.GetChild (1);
		line = inputSupporter.transform.GetChild (2).GetComponent<LineRenderer> ();

		alertSetting ();
	}

	void UpdateText()
	{
		if (buttonScript) {
			buttonScript.UpdateText (possibleCount);
		}
	}

	void alertSetting()
	{
		if (PlayerPrefs.GetInt ("flag_ShowAlert_Skip", 0) == 1) {
			PlayerPrefs.SetInt ("flag_ShowAlert_Skip", 0);
			HintManager.Instance.ShowAlert_Skip ();
		}

		if (PlayerPrefs.GetInt ("flag_ShowAlert_FreeHint", 0) == 1) {
			PlayerPrefs.SetInt ("flag_ShowAlert_FreeHint", 0);
			HintManager.Instance.ShowAlert_FreeHint ();
		}
	}

	void iPhoneXSetting()
	{
		Camera.main.orthographicSize = 43;
		 // Walks only direct children of Buttons: Restart and PopupUIs stay put, Hints shrinks to
		 // 35/43 (about 0.81), and every other child, which must have a RectTransform, moves down
		 // 30 units.
		 foreach( Transform t in Buttons.transform)
		{
			if(t.name == "Restart"){
				continue;
			}
			if(t.name == "PopupUIs"){
				continue;
			}
			if(t.name == "Hints")
			{
				var s = (float)35 / 43;
				t.localScale = new Vector3(s,s,1);
				continue;
			}
			RectTransform rt = t.GetComponent<RectTransform>();
			rt.localPosition = rt.localPosition + new Vector3(0,-30,0);
		}
	}

	void Update()
	{
		//メニュー表示時は切れないようにする
		if (MenuShowing) {
			return;
		}
		
		// The branches are exclusive, so the press frame only records the start, and OkDuration
		// becomes true only from a later held frame.
		if (Input.GetMouseButtonDown (0))
		{
			if (isFirstScene) {
				hand.SetActive (false);
			}

			Vector3 first = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			first.z = 0;
			cutStartVec = first;
				//ステージエディタ上で、切れない場所だったらぴーって鳴らす（左右-20以上）
				if (inEditor && isCantCutArea (first.x)) {
					cantCutAlert ();
				}
			else {
				MoveWhiteDot (true, cutStartVec);
				MoveWhiteDot (false, cutStartVec);
				line.SetPosition (0, cutStartVec);
				line.SetPosition (1, cutStartVec);
				inputSupporter.SetActive (true);

				SEManager.Instance.Cutter.Play ();
			}
		}
		else
	if (Input.GetMouseButton(0)) {
			Time.timeScale = 0.5f;
			OkDuration = true;
			Vector3 second = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			second.z = 0;
			cutEndVec = second;

			MoveWhiteDot (false, cutEndVec);
			line.SetPosition (1, cutEndVec);
			}
		else if (Input.GetMouseButtonUp (0)) {
				if (isFirstScene) {
					hand.SetActive (true);
				}
				
				inputSupporter.SetActive (false);

			
			// A release with no held frame since the press, such as a tap spanning two frames,
			// skips slicing.
			if (!OkDuration) {
				return;
			}
			OkDuration = false;

			if (!isCutEnable) {
					
					buttonScript.CantCutAction ();
				}

			Vector3 second2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				
			// In the editor a release outside the cuttable band alerts only if the press alert is
			// no longer playing, so one gesture does not start the sound twice.
			if( inEditor&& isCantCutArea(second2.x)) {
				//切れない場所だったら鳴らす

				if (!SEManager.Instance.Mistake.isPlaying) {
					
					cantCutAlert ();
				}

				}
				else
				{
						// The segment runs from the press point to the last held position, not the
						// release point; only a non-empty result counts as a cut.
						SpriteSlicer2D.SliceAllSprites (cutStartVec, cutEndVec, true, ref m_SlicedSpriteInfo);
						if (m_SlicedSpriteInfo.Count > 0) {
							PlusCount ();
						}
				SEManager.Instance.Cutter.Stop ();
				
				}
				
Time.timeScale = 1;
			}
		
		// Touches only fragments from this frame's slice, because the list is cleared below.
		for (int i = 0; i < m_SlicedSpriteInfo.Count; i++) {
			
			for(int j = 0; j<m_SlicedSpriteInfo[i].ChildObjects.Count; j++)
			{
				Vector3 vec = m_SlicedSpriteInfo [i].ChildObjects [j].transform.position;
				vec.z = -1;
				m_SlicedSpriteInfo [i].ChildObjects [j].transform.position = vec;
			}
		}

		if (m_FadeFragments) {
			for (int i = 0; i < m_SlicedSpriteInfo.Count; i++) {
				for (int j = 0; j < m_SlicedSpriteInfo [i].ChildObjects.Count; j++) {
					if (!m_SlicedSpriteInfo [i].ChildObjects [j].GetComponent<Rigidbody2D> ().isKinematic) { //ボール以外にフェードをすすめる。
						m_SlicedSpriteInfo [i].ChildObjects [j].AddComponent<FadeAndDestroy> ();
					}
				}
			}
		}
		m_SlicedSpriteInfo.Clear();


	}

	void cantCutAlert()
	{
		SEManager.Instance.Mistake.Play ();

		if (StageEdditorManager.Instance) {
			//エリアエディタ上で、切ったらぴーって言われた時は残り回数もへらさないでね。
			StageEdditorManager.Instance.CantCutAlert ();
		}
	}

	bool isCantCutArea(float x)
	{
		// The cuttable band is -20 to 20 inclusive: x = 20 passes, x = 20.5 alerts.
		return (x < -20 || x > 20 );
	}

	public void NextScene()
	{ 	
		if (IsBallBumped) {
			return;
		}
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Button.Play ();
		var current = PlayerPrefs.GetInt ("nowIndex");
		// Wraps to the first scene after the last; with 10 scenes, index 9 goes to 0.
		if (current + 1 >= SceneManager.sceneCountInBuildSettings) {
			current = 0;
		}
		else {
			current++;
		}
		FadeManager.Instance.LoadLevel (current);
	}

	public void NextScene2()
	{
		NextScene_Direct();
	}

	public void NextScene_Direct()
	{
		if (IsBallBumped) {
			return;
		}
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Button.Play ();
		// When the next stage is not yet cleared, an interstitial is requested before that stage
		// is loaded by name.
		if(!LevelLockChecker.IsNextStageCleared ()) {

			print("次のステージクリアしてないからインステ出すね。");
			AllAdManager.Instance.ShowInterstitial_Must ();
		}
		
		string nextStageName = LevelLockChecker.NextSceneName ();
		
		SceneManager.LoadScene (nextStageName);
	}

	public void BackScene()
	{ //hardcoded,,,
		if (IsBallBumped) {
			return;
		}
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Button.Play ();
		var current = PlayerPrefs.GetInt ("nowIndex");
		// Build index 3 cannot go back; any other index loads the one before it directly, without
		// the fade.
		if (current == 3) {
			
			print	("このシーンでは戻れない");
			return;
		}
		current--;
		SceneManager.LoadScene (current);
	}
	public void ResetScene()
	{
		if (IsBallBumped) {
			return;
		}
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Button.Play ();
		AllAdManager.Instance.RetryAndInterstitialCheck ();

		var nowIndex = PlayerPrefs.GetInt ("nowIndex");

		// Any other scale, whether paused or slowed by a held cut, also resets the physics step to
		// 0.02.
		if (Time.timeScale == 1) {
			FadeManager.Instance.LoadLevel (nowIndex);
		}
	//つまりポーズ中なので、パウス解除とともにフェードは無しでロードしちゃう
	else {
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			SceneManager.LoadScene (nowIndex);
		} 

	}
	public void HomeScene()
	{
		if (IsBallBumped) {
			return;
		}
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Button.Play ();

		// Unlike ResetScene, any scale of 1 or more counts as running.
		if (Time.timeScale >= 1) {
			FadeManager.Instance.LoadLevel ("Home");
		}
		else {
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			SceneManager.LoadScene ("Home");
		} 
	}

	public void PawnRestButton()
	{
		if (!inEditor) {
			
		buttonScript.button_retry_center.SetActive (true);
		}
	}

	public void DelRestButton()
	{
		if (buttonScript) {
			buttonScript.button_retry_center.SetActive (false);
		}
	}

	public const int HINT_MAX = 2;
	public void HintButton()
	{
		if (isHintInfinity) {
			showHint();
			return;
		}
		// A value of 1 under "haveHint" plus the scene name means this scene already paid for its
		// hint.
		var previousHintUseNum = PlayerPrefs.GetInt ("haveHint" + SceneManager.GetActiveScene().name);
		//既に使ってるシーンだったら残りを減らさない
		if (previousHintUseNum == 1) {
			showHint ();
			return;
		}

		// Defaults to HINT_MAX when never saved, so the first paid hint leaves 1, the second
		// leaves 0, and the third opens the hint menu.
		var remainHint = PlayerPrefs.GetInt ("remainHint", HINT_MAX);

		if (remainHint > 0) {
			remainHint--;
			PlayerPrefs.SetInt ("remainHint",remainHint);
			buttonScript.remainHintText.text = "" + remainHint;
			showHint ();
			//ヒントシーンノネームが、はあと使ったって意味になるらしい
			PlayerPrefs.SetInt ("haveHint" + SceneManager.GetActiveScene().name, 1);
		} else {
			HintManager.Instance.ShowMenu ();
		}
	}

	void showHint()
	{
		buttonScript.ShowHint ();
	}

	public void ChangeRemain(int remainCut)
	{
		
		// Also stored in UserStageManager so ChangeRemainBefore can read it back later and
		// recompute isCutEnable, which this method leaves unchanged.
		UserStageManager.Instance.CurrentPossibleCut = remainCut;
		
		this.possibleCount = remainCut;
		this.UpdateText ();
	}
	
	public void ChangeRemainBefore()
	{
		this.possibleCount = UserStageManager.Instance.CurrentPossibleCut;
		if (possibleCount > 0) {
			isCutEnable = true;
		} else {
			isCutEnable = false;
		}
		this.UpdateText ();
	}

	public void SkinMenuOpen()
	{
		// While true, Update returns at once, so no cut input is read.
		MenuShowing = true;
	}
	
	public void SkinMenuClose()
	{
		MenuShowing = false;
	}

}
