/*
 * A horizontal paged ScrollRect over a GridLayoutGroup that decides at drag start whether a
 * gesture is its own or its parent's, then snaps the content to a page on release. Awake derives
 * the page stride and the last page index from the grid. OnBeginDrag sets routeToParent, which
 * OnDrag and OnEndDrag then follow, so one gesture goes wholly to one side. OnEndDrag tweens to
 * the chosen page, plays a direction sound, saves the index in PlayerPrefs and moves the page
 * marker.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PageScrollRect : ScrollRect
{
    /// <summary>
    /// Distance between page origins: cell width plus horizontal spacing, e.g. 600 + 40 gives 640.
    /// </summary>
    public float pageWidth;
    private int prevPageIndex;
    /// <summary>
    /// Pages are numbered from 0 down to -maxPageIndex, since later pages sit at more negative
    /// content x; 4 children give 0 to -3.
    /// </summary>
    private int maxPageIndex;
    public float cellX;
    public float spaceX;

    /// <summary>
    /// Chosen once per gesture in OnBeginDrag and cleared in OnEndDrag.
    /// </summary>
    private bool routeToParent = false;



    protected override void Awake()
    {
        base.Awake ();

        var grid = content.GetComponent<GridLayoutGroup> ();
        pageWidth = grid.cellSize.x + grid.spacing.x;

        cellX = grid.cellSize.x;
        spaceX = grid.spacing.x;

        maxPageIndex = content.transform.childCount - 1;

    }

    protected override void Start()
    {
        var prevIndex = PlayerPrefs.GetInt ("pageIndex", -1);
    }

    /// <summary>
    /// parentに対してInitializePotentialDrag処理を呼び出す
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnInitializePotentialDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Both the parent and this rect are always prepared, because the route is only chosen
        // later in OnBeginDrag.
        FindInterface.DoParentEventSystemHandler<IInitializePotentialDragHandler>(transform, parent =>
        {
            parent.OnInitializePotentialDrag(eventData);
        });

        base.OnInitializePotentialDrag(eventData);
    }

    /// <summary>
    /// 親に対してOnDragの処理を呼び出す
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (routeToParent)
        {
            //親に渡す
            FindInterface.DoParentEventSystemHandler<IDragHandler>(transform, parent =>
            {
                parent.OnDrag(eventData);
            });
        }
        else
        {
            //自分で処理する
            base.OnDrag(eventData);
        }
    }

    /// <summary>
    /// 親に対してOnBeginDragの処理を呼び出す
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        routeToParent = false;
        // A drag mostly along an axis this rect does not scroll goes to the parent; e.g. with
        // horizontal off, a first delta of (5, 2) is routed up, while equal magnitudes stay here.
        if (!horizontal && Math.Abs(eventData.delta.x) > Math.Abs(eventData.delta.y))
        {
            //Horizontalの移動量の方が大きければ、親が処理する
            routeToParent = true;
        }
        else if (!vertical && Math.Abs(eventData.delta.x) < Math.Abs(eventData.delta.y))
        {
            //Verticalの移動量の方が大きければ、親が処理する
            routeToParent = true;
        }

        if (routeToParent)
        {
            FindInterface.DoParentEventSystemHandler<IBeginDragHandler>(transform, parent =>
            {
                parent.OnBeginDrag(eventData);
            });
        }
        else
        {
            base.OnBeginDrag(eventData);
        }
    }

    /// <summary>
    /// 親に対してOnEndDragの処理を呼び出す
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (routeToParent)
        {
            FindInterface.DoParentEventSystemHandler<IEndDragHandler>(transform, parent =>
            {
                parent.OnEndDrag(eventData);
            });
        }
        else
        {
            base.OnEndDrag(eventData);
        }

        routeToParent = false;

        // Clears the inertia velocity so the ScrollRect does not keep moving the content against
        // the snap tween.
        StopMovement();

        // e.g. x = -1000 with a 640 stride gives -1.5625, which rounds to -2.
        int pageIndex = Mathf.RoundToInt (content.anchoredPosition.x / pageWidth);

        //同じページで、スライドが発生している場合、移動してみる
        if (pageIndex == prevPageIndex) {
            if (Mathf.Abs (eventData.delta.x) >= 1) { //1以上の場合指をスライドしていると考えて、
                pageIndex += (int)Mathf.Sign (eventData.delta.x); //スライド方向が＋ー　で次の数字は＋１ー１
            }
        }

        if (pageIndex > 0) {
            pageIndex = 0;
        }
        if (pageIndex < -maxPageIndex) {
            pageIndex = -maxPageIndex;
        }

        // ちょっと移動するのをDoTween
        var p = -cellX/2 + pageIndex * pageWidth;

        DOTween.To (
            () => content.anchoredPosition,
            x => content.anchoredPosition = x,
            new Vector2 (p, content.anchoredPosition.y), 0.2f);

        // Compared before the tween has moved anything, so Slide plays when the content heads
        // right toward page 0 and Slide2 when it heads left.
        if (p > content.anchoredPosition.x)
        {
            SEManager.Instance.Slide.Play();
        }
        else
        {
            SEManager.Instance.Slide2.Play();
        }

        prevPageIndex = pageIndex;

        //ページ保持
        PlayerPrefs.SetInt("pageIndex",prevPageIndex);

        if (PageMarkManager.Instance)
        {	//緑の丸(pagemark)移動させる
            PageMarkManager.Instance.ChangeMark(pageIndex);

        }

    }


}
