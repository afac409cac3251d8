/*
 * Ends a level when the two balls touch, and frames the camera around both balls. Start resets the
 * time scale, sizes StageRect from the camera's visible area and finds Ball_B, whose rigidbody and
 * sprite the other methods reuse. The first contact with the object named Ball_B plays effects and
 * hides both balls. Through clearMethod, that contact also stores status 2 for the scene and
 * notifies the demo manager. cameraMove zooms and centres the camera between the balls, clamped to
 * StageRect, and slows time when mag exceeds 7.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{
	/// <summary>
	/// When true, a clear is not written to PlayerPrefs, and it is skipped entirely while the stage
	/// editor is back-loading.
	/// </summary>
	[SerializeField] bool inEditor;
	GameObject ball_B;
	Rigidbody2D ball_A_Rig;
	Rigidbody2D ball_B_Rig;
	bool isFirst = true;
	bool rollFirst = true;

	/// <summary>
	/// World-space area the camera may show; Start replaces this default with one sized from the
	/// camera's visible area.
	/// </summary>
	private Rect StageRect = new Rect(-19.5f, -35f, 39f, 70f);

	bool isRolling;
	
	public Vector3 LowerLeft, UpperLeft, LowerRight, UpperRight;

	void Awake()
	{
		LevelLockChecker.PreSceneName = SceneManager.GetActiveScene().name;

	}

	// Use this for initialization
	void Start()
	{
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		SEManager.Instance.Roll.Stop();

		Vector3 cameraBottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, -10));
		print("cameraBottomLeft : " + cameraBottomLeft);
		float left = cameraBottomLeft.x;
		float bottom = cameraBottomLeft.y;

		// Assumes the view is centred on the origin: a bottom-left of (-19.5, -35) gives x from
		// -19.5 to 19.5 and y from -35 to 35, a 39 by 70 rect.
		StageRect = new Rect(left, bottom, left * -2, bottom * -2);

		ball_B = GameObject.Find("Ball_B");
		if (ball_B)
		{
			ball_A_Rig = gameObject.GetComponent<Rigidbody2D>();
			ball_B_Rig = ball_B.GetComponent<Rigidbody2D>();
			print("Ball_B あった");
		}
		else
		{
			print("Ball_B なかった");
		}
		ChangeSkin();
	}

	void ChangeSkin()
	{
		if (SpriteSlicer2DDemoManager.Instance.inEditor) return;
		if (!SkinChangerManager.Instance) return;
		int index_SelectedBall = PlayerPrefs.GetInt("index_SelectedBall", 0);
		// Index 0 keeps the sprites already on both balls.
		if (index_SelectedBall == 0) return;
		Sprite spr = SkinChangerManager.Instance.GetSprite_Ball(index_SelectedBall);
		GetComponent<SpriteRenderer>().sprite = spr;

		if (ball_B && ball_B.GetComponent<SpriteRenderer>())
		{
			ball_B.GetComponent<SpriteRenderer>().sprite = spr;
		}

	}


	void cameraMove(float dis, float mag)
	{
		if (mag > 7f)
		{
			Time.timeScale = 0.05f;
			Time.fixedDeltaTime = 0.002f;
		}
		else
		{
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
		}

		// Zoom follows the distance: dis 7 gives size 35 and dis 2 gives 25, so closer balls zoom
		// the view in.
		Camera.main.orthographicSize = 35 - (2f * (7f  - dis));
		Vector3 pPos, posi;
		Vector2 vePosi = Vector2.Lerp(transform.position, ball_B.transform.position,0.5f);
		pPos = new Vector3(vePosi.x, vePosi.y, -10f);
		float posX = 0, posY = 0;
		float camZ = -10f;
		Vector3 bottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, camZ));
		Vector3 topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, camZ));
		Vector3 topLeft = new Vector3(bottomLeft.x, topRight.y, bottomLeft.z);
		Vector3 bottomRight = new Vector3(topRight.x, bottomLeft.y, topRight.z);
		float width = Vector3.Distance(bottomLeft, bottomRight);
		float height = Vector3.Distance(bottomLeft, topLeft);
		// Clamping by half the view size keeps the whole view inside StageRect, as long as
		// StageRect is at least as large as the view.
		posX = Mathf.Clamp(pPos.x, StageRect.xMin + (width / 2), StageRect.xMax - (width / 2));
		posY = Mathf.Clamp(pPos.y, StageRect.yMin + (height / 2), StageRect.yMax - (height / 2));
		posi = new Vector3(posX, posY, -10f);
		Camera.main.transform.position = posi;
	}


	void OnCollisionEnter2D(Collision2D coll)
	{
		if (!isFirst) return;

		if (coll.gameObject.name == "Ball_B")
		{
			// Cleared before the ColorfulBall check, so when that instance exists, every later
			// contact is ignored as well and nothing else happens.
			isFirst = false;
			if (ColorfulBall.Instance) return;
			cleared_Colorful(coll.gameObject);
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			clearMethod();
		}
	}

	void cleared_Colorful(GameObject collBall)
	{
		SEManager.Instance.Roll.Stop();
		Vector2 bumpPosi = (gameObject.transform.position + collBall.transform.position) / 2;
		SEManager.Instance.Pon_Delete.Play();
		//タップエフェクトにのっかった
		GameObject bumpPar = (GameObject)Resources.Load("Prefabs/BumpParticle");
		Instantiate(bumpPar, bumpPosi, Quaternion.identity);
		//カラフルエフェクトにのっかった
		GameObject colorfulEf = (GameObject)Resources.Load("Prefabs/Ball_Colorful");
		Instantiate(colorfulEf, bumpPosi, Quaternion.identity);
		collBall.SetActive(false);
		gameObject.SetActive(false);
	}

	void clearMethod()
	{
		if(inEditor)
		{
			if (StageEdditorManager.Instance.IsBackLoading) return;
		}
		else
		{
			// Writes status 2 under "status" plus the scene name and saves PlayerPrefs at once.
			PlayerPrefs.SetInt("status" + SceneManager.GetActiveScene().name, 2);
			PlayerPrefs.Save();
		}
		SpriteSlicer2DDemoManager.Instance.inputSupporter.SetActive (false);
		SpriteSlicer2DDemoManager.Instance.DelRestButton();
		//ボール同士の当たり判定取った。
		SpriteSlicer2DDemoManager.Instance.IsBallBumped = true;

	}

	public float GetAim(Vector2 p1, Vector2 p2)
	{
		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;

		// Atan2 yields -180 to 180 degrees: from (0,0) to (0,1) this returns 90, and to (-1,0) it
		// returns 180.
		float rad = Mathf.Atan2(dy, dx);
		return rad * Mathf.Rad2Deg;
	}


	IEnumerator waitBump()
	{
		yield return new WaitForEndOfFrame();
	}


	void OnDrawGizmos()
	{
		LowerLeft = new Vector3(StageRect.xMin, StageRect.yMax, 0);      //左下
		UpperLeft = new Vector3(StageRect.xMin, StageRect.yMin, 0);     //左上
		LowerRight = new Vector3(StageRect.xMax, StageRect.yMax, 0);     //右下
		UpperRight = new Vector3(StageRect.xMax, StageRect.yMin, 0);    //右上

		Gizmos.color = Color.red;
		Gizmos.DrawLine(LowerLeft, UpperLeft);
		Gizmos.DrawLine(UpperLeft, UpperRight);
		Gizmos.DrawLine(UpperRight, LowerRight);
		Gizmos.DrawLine(LowerRight, LowerLeft);
	}
}
