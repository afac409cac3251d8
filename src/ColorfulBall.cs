/*
 * Drives the stage-clear ball. On Start it spawns a camera and begins loading the next scene with
 * activation held back. SceneMoveAnimStart frees the ball from physics, keeps it alive across the
 * load and moves it to the origin. SceneMove releases activation, and SceneMoveAnimFinish destroys
 * the ball. SceneMove needs Start to have run first, because asyOp is only set there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using DG.Tweening;

public class ColorfulBall : SingletonMonoBehaviourWithDestroy<ColorfulBall> {


	[SerializeField]GameObject Cam_ColorfulBall;

	AsyncOperation asyOp;

	Dictionary<string, object> dict = new Dictionary<string, object> ();

	void Start () {
		Instantiate (Cam_ColorfulBall, new Vector3 (0f,0f, -10f),Quaternion.identity);
		if (!SpriteSlicer2DDemoManager.Instance.inEditor) {
			SendAnalytics ();
			string nextSceneName = LevelLockChecker.NextSceneName ();

			// NextSceneName reads LevelLockChecker.PreSceneName, so that field must already hold
			// the stage that was just played.
			asyOp = SceneManager.LoadSceneAsync (nextSceneName);

		} else {
			asyOp = SceneManager.LoadSceneAsync ("Cleared_Editor");
		}

		asyOp.allowSceneActivation = false;
	}

	public void SceneMoveAnimStart()
	{
		DontDestroyOnLoad (gameObject);
		Destroy (GetComponent<Rigidbody2D> ());
		GetComponent<Collider2D> ().enabled = false;
		transform.DOMove (new Vector3 (0f, 0f, 0f), 1f);
		SEManager.Instance.Cleared.Play ();
	}
	public void SceneMove()
	{
		if (SceneManager.GetActiveScene ().name != "Editor") {
			AllAdManager.Instance.StageCleared ();
		}
		asyOp.allowSceneActivation = true;
	}
	public void SceneMoveAnimFinish()
	{
		Destroy (gameObject);
	}
	public void OpenSoundPlay()
	{
		SEManager.Instance.Open.Play ();
	}

	public void SendAnalytics()
	{


		string preSceneName = LevelLockChecker.PreSceneName;
		Vector2Int levelStage = LevelLockChecker.StageIndexVecFromStageName(preSceneName);

		try{

			// Each level gets its own key, and the value is the stage divided by 3 with integer
			// division: "2_15" sends "2level_id_per3" = 5.
			string stage_per3 =  "" + levelStage.x + "level_id_per3";
			dict [stage_per3] = levelStage.y/3;

			Analytics.CustomEvent ("LevelPer3_3rd", dict);

		} catch 
		{
			Debug.Log ("ステージ名が数字でない error");
		}
	}
}
