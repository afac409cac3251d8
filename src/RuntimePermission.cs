/*
 * Requests the serialized permission once in Start, then on each return to the foreground checks
 * whether it has since been granted, logging success once.
 */
using UnityEngine;

public class RuntimePermission : MonoBehaviour {
	// リクエストするパーミッション
	[SerializeField]
	private string permission;
	// パーミッションをリクエストしたかどうか
	private bool permissionRequested = false;

	void Start () {
		// パーミッションをリクエスト
		RuntimePermissionHelper.RequestPermission(new string[]{ permission });
		permissionRequested = true;

	}
	// アプリがフォアグラウンド化した時に呼ばれる
	void OnApplicationPause (bool pauseStatus) {
		// アプリがフォアグラウンド化した時にパーミッションをリクエスト済みかつ、
		// パーミッションを許可されたばかりだったら
		if(!pauseStatus && permissionRequested && RuntimePermissionHelper.HasPermission(permission)){
			// パーミッションリクエスト成功！
			Debug.Log("パーミッションリクエスト成功!");
			// Clearing the flag stops later resumes from logging again.
			permissionRequested = false;
		}

	}

}
