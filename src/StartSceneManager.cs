/*
 * Slides cutStart to cutStartUnder's position over half a second with a DOTween move.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// チュートリアル
/// </summary>
public class StartSceneManager : SingletonMonoBehaviour<StartSceneManager> {

	[SerializeField]
	private Transform cutStart;
	[SerializeField]
	private Transform cutStartUnder;

	public void MoveCutStartUnder () {
		cutStart.DOMove (cutStartUnder.position, 0.5f);
	}
}
