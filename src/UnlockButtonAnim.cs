/*
 * Pulses the object without end: it shrinks to 0.98 over 0.6 s, grows to 1.1 over 0.8 s, then runs
 * a zero-length tween whose completion restarts the shrink.
 */
using UnityEngine;
using DG.Tweening;

public class UnlockButtonAnim : MonoBehaviour {

	Vector3 targetMaxSize = new Vector3(1.1f,1.1f,1f);
	Vector3 targetMinSize = new Vector3 (0.98f,0.98f,1f);

	// Use this for initialization
	void Start () {
		shrink ();
	}
	
	void shrink () {
		transform.DOScale (targetMinSize, 0.6f).OnComplete (expand);
	}

	void expand () {
		transform.DOScale (targetMaxSize, 0.8f).OnComplete (()=>{
			transform.DOScale (targetMaxSize, 0f).OnComplete (shrink);	
		});
	}
}
