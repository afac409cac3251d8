/*
 * Moves the main camera between serialized anchor transforms, either with a DOTween glide or with
 * an instant jump. The chosen index is kept in currentCamPosiIndex, so the editor-cycle method
 * steps on from the last anchor used.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CamPosiController : MonoBehaviour {

	[SerializeField]
	List<Transform> CamPosiTras;
	int currentCamPosiIndex = 0;
	[SerializeField]
	float changeSpeed = 1f;

	// Use this for initialization
	void Start () {
		int editor = PlayerPrefs.GetInt ("camPosiData", 0);
		// A stored value of 1 starts the scene at anchor 1 and is reset to 0 at once, so it
		// affects only the next load.
		if (editor == 1) {
			ChangeCamPosi_NoAnim (1);
			PlayerPrefs.SetInt ("camPosiData", 0);
		} else {
			ChangeCamPosi_NoAnim (0);
		}
	}
	
	public void ChangeCamPosi (int targetIndex) {
		SEManager.Instance.Button.Play ();
		print ("ChangeCamPosi");
		currentCamPosiIndex = targetIndex;
		Camera.main.transform.DOMove (CamPosiTras [currentCamPosiIndex].position, changeSpeed).SetEase (Ease.InQuad);	
	}

	public void ChangeCamPosi_NoAnim (int targetIndex) {
		currentCamPosiIndex = targetIndex;
		Camera.main.transform.position = CamPosiTras [currentCamPosiIndex].position;
	}
		
	public void ChangeCamPosi_InEdditor () {
		currentCamPosiIndex++;
		// Wraps around, so with three anchors index 2 steps back to 0.
		if (currentCamPosiIndex >= CamPosiTras.Count) {
			currentCamPosiIndex = 0;
		}
		Camera.main.transform.position = CamPosiTras [currentCamPosiIndex].position;	
	}
}
