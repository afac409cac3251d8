/*
 * Lets the player drag the screenshot panel while the pointer is over it and share it with a
 * button. Dragging past the anchored limits closes the panel through CanvasScreenShot. Sharing is
 * ignored while that close animation runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using SocialConnector;
public class ScShoBack : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	Vector2 touchPosi;
	bool onMouse;
	Vector2 firstTouchPosiDif = Vector2.zero;
	void Update()
	{
		if (onMouse) {
			touchPosi = Input.mousePosition;

			transform.position = touchPosi + firstTouchPosiDif;
			if (GetComponent<RectTransform>().anchoredPosition.x > -30 ||
				GetComponent<RectTransform>().anchoredPosition.y <100
			) {
				CanvasScreenShot.Instance.Close ();
			}
		}
	}
	public void ScShoButtonClicked()
	{
		if (!CanvasScreenShot.Instance.IsClosing) {
			SocialC.Instance._shareForCleared ();
		}

	}
	public void OnPointerEnter (PointerEventData eventData) {
		onMouse = true;
		// The offset is kept so the panel moves with the pointer instead of jumping its position
		// onto it.
		firstTouchPosiDif = transform.position - Input.mousePosition;
	}
	public void OnPointerExit (PointerEventData eventData) {
		onMouse = false;
	}

}
