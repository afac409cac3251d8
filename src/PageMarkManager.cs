using UnityEngine;

/// <summary>
/// ページの丸。緑の丸を今のページに動かす
/// </summary>
public class PageMarkManager : SingletonMonoBehaviour<PageMarkManager> {

	[SerializeField]
	private Transform marks;
	[SerializeField]
	private Transform greenMark;

	/// <summary>
	/// Pages run 0, -1, -2...; page -n sits on dot n.
	/// </summary>
	public void ChangeMark (int pageIndex) {
		greenMark.position = marks.GetChild (-pageIndex).position;
	}
}
