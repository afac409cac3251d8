/*
 * Public AudioSource fields, one per sound effect; through its base the first instance survives
 * scene loads and later copies destroy themselves.
 */
using UnityEngine;

/// <summary>
/// 効果音。シーンをまたいで一つだけ残る
/// </summary>
public class SEManager : SingletonMonoBehaviourWithDestroy<SEManager> {

	public AudioSource Roll;
	public AudioSource Pon_Delete;
	public AudioSource Button;
	public AudioSource Cutter;
	public AudioSource Slide;
	public AudioSource Slide2;
	public AudioSource Click;
	public AudioSource Cleared;
	public AudioSource Open;
	public AudioSource Cut;
	public AudioSource Mistake;
}
