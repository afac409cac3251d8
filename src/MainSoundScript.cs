/*
 * Keeps one background-music player alive across scenes. It also turns the Escape key, on Android
 * and in the macOS editor, into a back action for the current scene. Play switches the music clip
 * by index. Escape first closes an open gift canvas; otherwise it dispatches on the active scene
 * name to that scene's manager. On Home it asks for confirmation before quitting, and any other
 * unlisted scene returns to Home.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainSoundScript : MonoBehaviour
{

	public AudioSource AS;
	public AudioClip[] BGMS;

	private static System.Action<bool> nx;

	private static MainSoundScript instance = null;

	public static MainSoundScript Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		// A second copy destroys itself and returns before touching the AudioSource, which leaves
		// the first instance in place.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		AS = GetComponent<AudioSource> ();

		// Any nonzero value stored under this key starts the music muted.
		int mute = PlayerPrefs.GetInt ("isEnabledBGM", 0);
		if (mute != 0) {
			AS.volume = 0f;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	public void Play(int i)
	{
		// Resets timeScale to 1 on every call, even when the same clip is already playing.
		Time.timeScale = 1f;
		// The same clip is not restarted, so the music carries on through scenes that request it.
		if (AS.clip == BGMS[i]) {
			return;
		} else {
			AS.clip = BGMS [i];
			AS.Play ();
		}
	}


	public void SoundOn()
	{
		
		AS.volume = 1f;
	}
	public void SoundOff()
	{

		AS.volume = 0f;
	}

	void Update()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor) {
			if (Input.GetKeyDown (KeyCode.Escape)) {

				espPressed ();
			}
		}
	}


	void espPressed()
	{

		if (AllAdManager.Instance) {
			GameObject giftCanvas = AllAdManager.Instance.gameObject.GetComponent<AppStoping> ().GiftCanvas;
			// An open gift canvas absorbs the press: it is closed and nothing else runs.
			if (giftCanvas.activeSelf) {
				giftCanvas.SetActive (false);
				return;
			}
		}




		string sceneName = SceneManager.GetActiveScene ().name;
		if (sceneName == "Home") {
			espPressed_Home ();
		} else if (sceneName == "UserStage") {
			espPressed_InUserStage ();
		}else if (sceneName == "Editor") {
			espPressed_InStageEditor ();
		}else if (sceneName == "Cleared_Editor") {
			espPressed_InCleaedEditor ();
		}else {
			// Any scene name not listed above is treated as a game stage.
			espPressed_InGame();

		}
	}
	void espPressed_InUserStage()
	{
		if (UserStageManager.Instance) {
			UserStageManager.Instance.BackToHome ();
		}

	}
	void espPressed_InCleaedEditor()
	{
		if (CleaedEditorManager.Instance) {
			CleaedEditorManager.Instance.AndroidBack ();
		}

	}
	void espPressed_InStageEditor()
	{
		if (StageEdditorManager.Instance) {
			StageEdditorManager.Instance.BackButtonPressed ();
		}

	}


	void espPressed_Home()
	{

		// HintManager decides whether the press goes further, and only a true result opens the
		// quit dialog.
		if (HintManager.Instance.EspCheck_Home ()) {
			dialogOpen ();
		} 

	}
	void espPressed_InGame()
	{
		if (HintManager.Instance) {
			if (HintManager.Instance.EspCheck_InGame ()) {
				FadeManager.Instance.LoadLevel ("Home");
			}
		} else {
			// Without a HintManager, the press goes straight to Home.
			FadeManager.Instance.LoadLevel ("Home");
		}


	}

	void dialogOpen()
	{
		string text = "Are you sure to exit the App?";

		string ok = "Yes";
		string ng = "No";
		// English stays for any system language without a case here.
		switch (Application.systemLanguage) {
		case SystemLanguage.Japanese:
			text = "アプリを終了しますか？";
			ok = "はい";
			ng = "いいえ";
			break;

		case SystemLanguage.Arabic:
			text = "إنهاء التطبيق؟";
			ok = "نعم فعلا";
			ng = "لا";
			break;

		case SystemLanguage.Spanish:
			text = "¿Salir de la aplicación?";
			ok = "Sí";
			ng = "No";
			break;

		case SystemLanguage.German:
			text = "Beenden Sie die Anwendung?";
			ok = "Ja";
			ng = "Nein";
			break;

		case SystemLanguage.French:
			text = "Quittez l'application?";
			ok = "Oui";
			ng = "Non";
			break;

		case SystemLanguage.Russian:
			text = "Выйти из приложения?";
			ok = "да";
			ng = "нет";
			break;
			
		case SystemLanguage.Korean:
			text = "앱을 종료합니까?";
			ok = "예";
			ng = "아니요";
			break;
			
		case SystemLanguage.ChineseSimplified:
			text = "退出应用程序？";
			ok = "是";
			ng = "没有";
			break;
			
		case SystemLanguage.ChineseTraditional:
			text = "退出應用程序？";
			ok = "是";
			ng = "沒有";
			break;

		}
		DialogManager.Instance.SetLabel (ok, ng, "Close");
		DialogManager.Instance.ShowSelectDialog (text, (bool result) => {
			Debug.Log ("result:" + result);
			// Only a confirming answer quits; declining does nothing here.
			if (result) {
				Application.Quit ();
			}
		});


	}
}
