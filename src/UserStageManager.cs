/*
 * Keeps the current user stage's ID, release flag and cut count across scenes, and loads Home
 * through FadeManager.
 */
using UnityEngine;

/// <summary>
/// ユーザーステージの情報
/// </summary>
public class UserStageManager : SingletonMonoBehaviourWithDestroy<UserStageManager> {

	public string CurrentStageID = string.Empty;
	public bool CurrentIsReleased;
	public int CurrentPossibleCut;

	public void BackToHome () {
		FadeManager.Instance.LoadLevel ("Home");
	}
}
