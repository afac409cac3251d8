/*
 * Shows a screenshot panel that slides between two posed anchor transforms, and one instance is
 * kept across scene loads. ChangeScSho waits three seconds, then sets the sprite and tweens the
 * panel open. Close tweens it back and keeps IsClosing true until the rotation tween completes;
 * ScShoBack reads that flag to block sharing while the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
public class CanvasScreenShot : MonoBehaviour
{
	public static CanvasScreenShot Instance;
	[SerializeField]Image scShoImage;
	[SerializeField]Transform scshoBackTra;
	[SerializeField]Transform opendTra;
	[SerializeField]Transform closedTra;
	[SerializeField]GameObject buttonClose;
	[HideInInspector]
	public bool IsClosing;
	void Awake()
	{
		// A later copy destroys itself, so the first instance and its panel survive.
		if (Instance) {
			Destroy (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		}
	}
	public void ChangeScSho(Sprite sp)
	{
		StartCoroutine (changeScSho (sp));
	}
	IEnumerator changeScSho(Sprite sp)
	{
		// The realtime wait means a timeScale of 0 does not hold back the reveal.
		yield return new WaitForSecondsRealtime (3f);
		buttonClose.SetActive (true);
		scShoImage.sprite = sp;
		scshoBackTra.DOMove (opendTra.position, 0.5f);
		scshoBackTra.DORotate (opendTra.rotation.eulerAngles, 0.5f,RotateMode.Fast);
	}
	public void Close()
	{
		IsClosing = true;
		buttonClose.SetActive (false);
		scshoBackTra.DOMove (closedTra.position, 0.5f);
		scshoBackTra.DORotate (closedTra.rotation.eulerAngles, 0.5f,RotateMode.Fast).OnComplete(()=>{
			IsClosing = false;
		});
	}
	IEnumerator stopStartRecord()
	{
		// Calls stop and polls once per frame until recording reports stopped, then starts a new
		// recording.
		if (Everyplay.IsRecording ()) {
			while (true) {
				Everyplay.StopRecording ();
				if (!Everyplay.IsRecording ()) {
					break;
				}
				yield return null;
			}
		} 
		Everyplay.StartRecording ();
	}
}
