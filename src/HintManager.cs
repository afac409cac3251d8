/*
 * Singleton hub for the hint and store panels, rewarded-ad requests and Escape handling. Panels
 * slide and rotate between start and end anchor objects on unscaled time. A reward request sets
 * isLoading, shows a loading panel and starts a coroutine that retries the ad every 5 seconds
 * until LoadFinish clears the flag. Hint counts are stored in PlayerPrefs and pushed to the
 * level's button script when one exists. EspCheck_Home and EspCheck_InGame return false when they
 * closed something for the Escape press, and true when nothing was open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HintManager : SingletonMonoBehaviour<HintManager> {

	[SerializeField]
	private GameObject startPosi;
	[SerializeField]
	private GameObject endPosi;
	[SerializeField]
	private GameObject hintMenu;
	[SerializeField]
	private GameObject hintMenuBackground;
	[SerializeField]
	private Button hintButton;

	[SerializeField]
	private GameObject startPosi_Store;
	[SerializeField]
	private GameObject endPosi_Store;
	[SerializeField]
	private GameObject storeMenu;
	[SerializeField]
	private GameObject storeMenuBackground;
	[SerializeField]
	private GameObject restoredObj;
	[SerializeField]
	private GameObject alertRemoveAds;
	[SerializeField]
	private GameObject alertError;
	[SerializeField]
	private UITimer freeHintTimer;
	[SerializeField]
	private UITimer skipTimer;

	[SerializeField]
	private GameObject loadingPanel;
	/// <summary>
	/// True between LoadStart and LoadFinish; the reward coroutine stops on the first 5-second tick
	/// that finds it false.
	/// </summary>
	private bool isLoading;


	// Use this for initialization
	void Start () {
		//Star移動するハンドラー
		if (GetComponent<Image> ()) {
			// Only an object carrying an Image gets the periodic pulse.
			StartCoroutine (waitAndHintShine ());
		}
		alertRemoveAdsCheck ();
	}

	///<summary>
	///広告削除対象のステージにはじめて訪れた際にAlert。
	///</summary>
	private void alertRemoveAdsCheck() {
		string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;
		//IAP広告削除を購入していたらAlert発生しない。
		if (!LevelLockChecker.IsNotAdEnabled ()) {
			if(sceneName == "1_6" || sceneName == "1_12" || sceneName == "1_20" ||sceneName == "2_6" || sceneName == "2_18" || sceneName == "3_3") {
				// The key holds the scene name, for example "watchedAlert_RemoveAds1_6", so each
				// listed stage shows the alert once.
				int isWatched = PlayerPrefs.GetInt ("watchedAlert_RemoveAds" + sceneName, 0);
				if(isWatched == 0) {
					alertRemoveAds.SetActive (true);
					PlayerPrefs.SetInt ("watchedAlert_RemoveAds" + sceneName, 1);
				}
			}
		}
	}
			
	public void ShowAlert_Skip() {
		ShowAlert_Skip_NoCountDown ();
		skipTimer.CountDownStart ();
	}

	public void ShowAlert_Skip_NoCountDown() {
		print ("ShowAlert_Skip");
		if (!LevelLockChecker.IsAbleToSkip ()) {
			print ("skipできるステージじゃない(普通に次にいけるか、絶対に次にいけないか。)");
			return;
		}
		skipTimer.Popup ();
	}

	public void ShowAlert_FreeHint() {
		print ("ShowAlert_FreeHint");
		if (LevelLockChecker.hasInfinityHints ()) {
			print ("すでにヒントをいっぱい持っているから不必要。");
			return;
		} 
		freeHintTimer.Popup ();
		freeHintTimer.CountDownStart ();
	}


	IEnumerator waitAndHintShine() {
		while(true) {
			// Every 20 seconds a pulse starts: it grows to 1.2 over 1 s, runs eight 1-second yoyo
			// loops between 1.2 and 1 that end at 1, then makes a final 1-second tween to 1, about
			// 10 s in all.
			yield return new WaitForSecondsRealtime (20f);
			transform.DOScale (Vector2.one * 1.2f, 1f).OnComplete (
				()=>{
					transform.DOScale(Vector2.one * 1f, 1f).SetLoops(8,LoopType.Yoyo).OnComplete(()=>{
						transform.DOScale(Vector2.one * 1f, 1f);
					});
				});
		}

	}

	/// <summary>
	/// 動画広告読み込み中のローディングパネルをセットしてから表示を開始
	/// </summary>
	public void LoadStart() {
		isLoading = true;
		loadingPanel.SetActive (true);
	}
	/// <summary>
	/// 動画広告読み込み中のローディングパネルを非表示にして終了
	/// </summary>
	public void LoadFinish() {
		isLoading = false;
		loadingPanel.SetActive (false);
	}


	/// <summary>
	/// Selects which AllAdManager reward call showAdReward makes.
	/// </summary>
	private enum RewardType
	{
		Hint,
		TimeUnlock,
		Skip,
		OneUnlock
	}
	/// <summary>
	/// ヒントを貰える報酬リワード広告を表示
	/// </summary>
	public void ShowAdReward () {
		print ("ShowAdReward_Hint");
		freeHintTimer.CloseAlert ();
		LoadStart ();
		StartCoroutine (showAdRewardLoop (RewardType.Hint));
	}
	/// <summary>
	/// スキップできる報酬リワード広告を表示
	/// </summary>
	public void ShowAdReward_Skip () {
		print ("ShowAdReward_Skip");
		skipTimer.CloseAlert ();
		LoadStart ();
		StartCoroutine (showAdRewardLoop (RewardType.Skip));
	}
	/// <summary>
	/// ステージ1つを解放できる報酬リワード広告を表示
	/// </summary>
	public void ShowAdReward_OneUnlock () {
		print ("ShowAdReward_OneUnlock");
		LoadStart ();
		StartCoroutine (showAdRewardLoop (RewardType.OneUnlock));
	}
	/// <summary>
	/// 必ず解放できる報酬リワード広告を表示
	/// </summary>
	public void ShowAdReward_TimeUnlock () {
		print ("ShowAdReward_TimeUnlock");
		LoadStart ();
		StartCoroutine (showAdRewardLoop (RewardType.TimeUnlock));
	}

	/// <summary>
	/// リワードロード中にロードが終了した可能性のある時に回すループ処理
	/// </summary>
	IEnumerator showAdRewardLoop (RewardType rewardType) {
		while (true) {
			if (!isLoading) {
				print ("ロードが終了しているので終わり。");
				LoadFinish ();
				break;
			}
			// While MoPub is still loading a reward, nothing is shown on this tick; otherwise the
			// ad is requested, and it keeps being requested every 5 seconds until isLoading goes
			// false.
			if (!MoPubAdManager.Instance.IsNowLoading_Reward) {
				showAdReward (rewardType);
			} else {
				print ("リワードロード中....5秒おきにShow");
			}
			//次のRewardのLoad終了に合わせるために不自然に5秒まつ。
			yield return new WaitForSecondsRealtime(5f);
		}
		yield return null;
	}
	/// <summary>
	/// リワード広告を表示する処理
	/// </summary>
	private void showAdReward(RewardType rewardType) {
		switch (rewardType) {
		case RewardType.Hint:
			AllAdManager.Instance.ShowAdReward_Hint ();
			break;
		case RewardType.TimeUnlock:
			AllAdManager.Instance.ShowAdReward_TimeUnlock ();
			break;
		case RewardType.Skip:
			AllAdManager.Instance.ShowAdReward_Skip ();
			break;
		case RewardType.OneUnlock:
			AllAdManager.Instance.ShowAdReward_OneUnlock ();
			break;
		}

	}


	/// <summary>
	/// ヒントのゲット、パレットに反映
	/// </summary>
	/// <param name="num">Number.</param>
	public void GetHint (int num) {
		print (num+"ヒントゲット");
		// An absent key starts from HINT_MAX, so with no saved value GetHint(1) stores HINT_MAX +
		// 1.
		int hint = PlayerPrefs.GetInt ("remainHint", SpriteSlicer2DDemoManager.HINT_MAX);
		hint += num;
		PlayerPrefs.SetInt ("remainHint", hint);
		PlayerPrefs.Save ();

		//ヒント表示の変更 同じシーンだったら
		if (SpriteSlicer2DDemoManager.Instance && SpriteSlicer2DDemoManager.Instance.buttonScript) {
			SpriteSlicer2DDemoManager.Instance.buttonScript.UpdateHint (hint);
		}
	}

	/// <summary>
	/// ヒントのメニュー表示
	/// </summary>
	public void ShowMenu () {
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Slide.Play ();
		hintButton.enabled = false;
		SpriteSlicer2DDemoManager.Instance.MenuShowing = true;
		hintMenuBackground.SetActive (true);
		hintMenu.transform.position = startPosi.transform.position;
		hintMenu.transform.rotation = startPosi.transform.rotation;
		// SetUpdate(true) runs the tweens on unscaled time, so they still play when Time.timeScale
		// is 0.
		hintMenu.transform.DOMove (endPosi.transform.position, 0.3f).SetUpdate (true);
		hintMenu.transform.DORotate (endPosi.transform.rotation.eulerAngles, 0.3f).SetUpdate (true);
	}
	/// <summary>
	/// ヒントのメニュー非表示
	/// </summary>
	public void CloseMenu () {
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Slide2.Play ();
		hintButton.enabled = true;
		SpriteSlicer2DDemoManager.Instance.MenuShowing = false;
		hintMenu.transform.DOMove (startPosi.transform.position, 0.2f).SetUpdate (true);
		// The background is switched off only when the 0.2 s rotation finishes, so during the
		// close animation it stays active and EspCheck_InGame still sees the menu as open.
		hintMenu.transform.DORotate (startPosi.transform.rotation.eulerAngles, 0.2f).OnComplete (
			()=>{
				hintMenuBackground.SetActive (false);
			}).SetUpdate (true);
	}

	/// <summary>
	/// ヒントのストアメニュー表示
	/// </summary>
	public void ShowMenu_Store () {
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Slide.Play ();
		SpriteSlicer2DDemoManager.Instance.StoreShowing = true;
		CompleteProject.Purchaser.Instance.StoreSetup ();
		storeMenuBackground.SetActive (true);
		storeMenu.transform.position = startPosi_Store.transform.position;
		storeMenu.transform.rotation = startPosi_Store.transform.rotation;
		storeMenu.transform.DOMove (endPosi_Store.transform.position, 0.3f).SetUpdate (true);
		storeMenu.transform.DORotate (endPosi_Store.transform.rotation.eulerAngles, 0.3f).SetUpdate (true);
	}
	/// <summary>
	/// ヒントストアメニュー非表示
	/// </summary>
	public void CloseMenu_Store () {
		SEManager.Instance.Cutter.Stop ();
		SEManager.Instance.Slide2.Play ();
		SpriteSlicer2DDemoManager.Instance.StoreShowing = false;
		storeMenu.transform.DOMove (startPosi_Store.transform.position, 0.2f).SetUpdate (true);
		storeMenu.transform.DORotate (startPosi_Store.transform.rotation.eulerAngles, 0.2f).OnComplete (
			()=>{
				// Same deferred deactivation as CloseMenu, applied to the store background.
				storeMenuBackground.SetActive (false);
			}).SetUpdate (true);
	}

	/// <summary>
	/// 購入時に通信できない場合に表示
	/// </summary>
	public void NetworkError () {
		alertError.SetActive (true);
	}

	/// <summary>
	/// 購入の復元完了を表示
	/// </summary>
	public void Restored () {
		restoredObj.SetActive (true);
	}


	/// <summary>
	/// Escapeキー押された時にメニュー閉じたりするやーつ
	/// </summary>
	public bool EspCheck_Home () {
		//AllHome
		if (isLoading) {
			// Escape while an ad is loading only cancels the wait: clearing isLoading ends the
			// reward coroutine on its next tick.
			LoadFinish ();
			return false;
		}

		//ストア開いていたら、ストア閉じる
		if (storeMenuBackground.activeSelf) {
			CloseMenu_Store ();
			return false;
		}

		//OneUnlockのパネルあったら閉じる
		if (OneUnlockManager.Instance && !OneUnlockManager.Instance.EspCheck ()) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Escapeキー押された時に
	/// 各アラートパネルを閉じたり、メニューを閉じるやつをここに
	/// </summary>
	public bool EspCheck_InGame () {
		// Home-level checks run first, so the loading, store and unlock panels are closed before
		// anything in-game.
		if (!EspCheck_Home ()) {
			return false;
		}
		//メニュー開いていたらメニュー閉じる
		if (hintMenuBackground.activeSelf) {
			CloseMenu ();
			return false;
		}
		var espCheckObjList = new List<GameObject> () {
			alertError, alertRemoveAds,skipTimer.gameObject, freeHintTimer.gameObject
		};
		if(SpriteSlicer2DDemoManager.Instance && SpriteSlicer2DDemoManager.Instance.buttonScript) {
			//gameclear、retryクリック中だったらそれを優先処理
			if (!SpriteSlicer2DDemoManager.Instance.buttonScript.EspCheck_InGame ()) {
				return false;
			}
			espCheckObjList.Add (SpriteSlicer2DDemoManager.Instance.buttonScript.reviewPanel);
		}

		// Each press closes only the first active object in list order: alertError, then
		// alertRemoveAds, the skip timer, the free-hint timer and the review panel.
		if (!activeCheck (espCheckObjList)) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// リストの中にactiveになっているものがあるならば、それをオフにする。
	/// </summary>
	private bool activeCheck(List<GameObject> GOList) {
		// Returns false after deactivating the first active entry, so one call closes one object;
		// true means every entry was inactive or the list was empty.
		foreach (GameObject go in GOList) {
			if (go.activeSelf) {
				go.SetActive (false);
				return false;
			}
		}
		return true;
	}
}
