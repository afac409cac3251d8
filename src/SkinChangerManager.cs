/*
 * Runs the ball-skin picker. Awake builds one button per atlas sprite, Start restores the saved
 * choice and flags newly unlocked skins, and Update follows the scroll so the centred skin stays
 * selected. A button's sibling index is its skin index, used in the keys "status_ball<i>" and
 * "index_SelectedBall". In "status_ball<i>", 1 means unlocked but not yet chosen and 2 means
 * chosen. Choosing a skin saves it and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

public class SkinChangerManager : SingletonMonoBehaviourWithDestroy<SkinChangerManager>
{
	[SerializeField]Transform content_ball_tra;
	[SerializeField]GameObject ballButton_original;
	[SerializeField]PageScrollRect_Item psr_ball;
	[SerializeField]GameObject lockedObj;
	[SerializeField]SkinUnlocker skinUnlocker;
	[SerializeField]Text unlockText;
	[SerializeField]GameObject alert;
	[SerializeField]GameObject skinMenu;
	[SerializeField]SpriteAtlas Atlas_Ball;
	GameObject selectedBall;

	int currentIndex_ball;

	Tween tween;
	void Awake()
	{
		generateBallButtons ();
	}
	void Start()
	{
		
		// Ball 0 is marked as chosen, so it never shows the new badge.
		PlayerPrefs.SetInt ("status_ball"+0 , 2);

		int savedBall = PlayerPrefs.GetInt ("index_SelectedBall", 0);
		SelectSkin_Ball (savedBall,true);

		CheckUnlockedAll_Ball ();
	}

	void Update()
	{
		if (skinMenu.activeSelf) {
			unlockText.text = skinUnlocker.UnlockText (currentIndex_ball);
			SelectSkin_Ball ();
		} 
	}

	void generateBallButtons()
	{
		// Clones start at ball_1 and stop at the first name the atlas lacks, so atlas sprites must
		// be numbered without gaps.
		int count = 1;
		while (true) {
			Sprite originalSp = GetSprite_Ball (count);
			if (!originalSp) {
				break;
			}
			GameObject b = Instantiate (ballButton_original, ballButton_original.transform.parent);
			b.GetComponent<Image> ().sprite = originalSp;
			count++;
		}
	}

	void CheckUnlockedAll_Ball()
	{
		for (int i = 0; i < content_ball_tra.childCount; i++) {
			int status = PlayerPrefs.GetInt ("status_ball" + i, 0);
			// Locked skins are tinted black. Unlocked skins not yet chosen get status 1, the
			// alert, the badge on child 1, and selection, so the highest such index ends up
			// selected.
			if (!skinUnlocker .CheckIsUnlocked_Ball( i)) {
				content_ball_tra.GetChild (i).GetComponent<Image> ().color = new Color (0f, 0f, 0f);
			} else {
				content_ball_tra.GetChild (i).GetComponent<Image> ().color = Color.white;
				if (status != 2) {
					PlayerPrefs.SetInt ("status_ball" + i, 1);
					SelectSkin_Ball (i , true);
					alert.SetActive (true);
					content_ball_tra.GetChild (i).GetChild (1).gameObject.SetActive (true);
				} else {
					content_ball_tra.GetChild (i).GetChild (1).gameObject.SetActive (false);
				}
			}
		}
	}

	public void SelectSkin_Ball()
	{
		// Adds 0.25 before rounding. With pageHeight 200, y = 260 gives 1.3 + 0.25 = 1.55, which
		// rounds to 2; y = 240 gives 1.45, which rounds to 1.
		int newIndex = Mathf.RoundToInt (psr_ball .content.anchoredPosition.y / psr_ball.pageHeight + 0.25f);
		if (newIndex == currentIndex_ball) return;

		SelectSkin_Ball (newIndex,false);
	}
	public void SelectSkin_Ball(Transform t)
	{
		SelectSkin_Ball (t.GetSiblingIndex (),true);
		contentMove (t.GetSiblingIndex ());
	}
	public void SelectSkin_Ball(int index,bool isContentMove)
	{

		// Clamping keeps out-of-range scroll or saved indices within the existing buttons.
		index = Mathf.Clamp (index, 0, content_ball_tra.childCount - 1);
		currentIndex_ball = index;
		// Every button is reset before one is highlighted, so at most one shows marker child 0 and
		// the 1.2 scale.
		foreach (Transform child in content_ball_tra) {
			child.localScale = Vector3.one;
			child.GetChild (0).gameObject.SetActive (false);
		}

		selectedBall = content_ball_tra.GetChild (index).gameObject;
		selectedBall.transform.GetChild (0).gameObject.SetActive (true);
		selectedBall.transform.localScale = Vector3.one * 1.2f;
		if (!skinUnlocker . CheckIsUnlocked_Ball(index)) {
			unlockText.text = skinUnlocker .UnlockText (index);
			lockedObj.SetActive (true);
		} else {
			lockedObj.SetActive (false);
		}

		if (isContentMove) {
			contentMove (index);
		}
	}

	public void  ChangeSkin_Ball()
	{
		PlayerPrefs.SetInt ("status_ball" + currentIndex_ball , 2);
		PlayerPrefs.SetInt ("index_SelectedBall",currentIndex_ball);

		// Reloading rebuilds the scene, and its Start reads index_SelectedBall again.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void ContentMove()
	{
		contentMove (currentIndex_ball);
	}
	void contentMove(int pageIndex)
	{
		psr_ball.StopMovement ();

		// Example target: cellY 200, pageHeight 250 and page 2 give y = -100 + 500 = 400.
		// StopMovement runs first so scroll inertia does not fight the 0.1 s tween.
		float newTargetAnchorPos = -psr_ball.cellY * 0.5f + pageIndex * psr_ball.pageHeight;
		tween = DOTween.To (() => psr_ball.content.anchoredPosition, (y) => psr_ball.content.anchoredPosition = y, new Vector2 (psr_ball.content.anchoredPosition.x, newTargetAnchorPos), 0.1f);


		// Stored on the scroll rect so its own page tracking matches this move.
		psr_ball.prevPageIndex = pageIndex;
	}

	public void TweenKill()
	{
		// Only the most recent scroll tween is held.
		if (tween  != null) {
			tween.Kill ();
		}
	}
	public Sprite GetSprite_Ball(int index)
	{
		return Atlas_Ball.GetSprite ("ball_" + index);
	}
}
