/*
 * A vertical ScrollRect that derives its row stride from the content grid in Start and jumps to
 * the row saved as index_SelectedBall; mouse clicks stop the skin changer's tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;



public class PageScrollRect_Item : ScrollRect{

	public float pageHeight;
	public int prevPageIndex;

	private int maxPageIndex;

	public float cellY;
	public float spaceY;

	private SkinChangerManager scm;

	protected override void Awake ()
	{
		base.Awake ();


		scm = SkinChangerManager.Instance;
	}

	protected override void Start() { 

		var grid = content.GetComponent<GridLayoutGroup> ();
		pageHeight = grid.cellSize.y + grid.spacing.y;
		cellY = grid.cellSize.y;
		spaceY = grid.spacing.y;

		maxPageIndex = content.transform.childCount - 1;
		Debug.Log ("maxPageIndex : " + maxPageIndex);

		var prevIndex = PlayerPrefs.GetInt ("index_SelectedBall", 0);
		// Row 2 with a 200 cell and 20 spacing gives -100 + 2 * 220 = 340.
		var ypos = -cellY/2 + prevIndex * pageHeight;
		content.anchoredPosition = new Vector2 (content.anchoredPosition.x, ypos);

	}

	void OnMouseDown() //scroviewが切り替わる時も判定される・・・！
	{
		scm.TweenKill ();

	}




}
