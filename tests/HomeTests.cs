/*
 * Checks Home and screen layout through the same command strings: the stage list and its locks,
 * stars and saved scroll, tabs and pagers, the back key's closing order and exit dialog, and
 * language-dependent logos. It also covers tall-screen scaling and small animations. Tests that
 * need saved progress call Seed before Start, and Engine.Language or the screen size is set before
 * Start so the scene is built with them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Home, the back key, pagers, languages, screens, views and small animations.</summary>
public class HomeTests : GameTest
{
	/// <summary>
	/// Reads activeSelf, so a child counts as shown even when its parent is hidden.
	/// </summary>
	static bool child (string parent, string name) { return Find (parent).transform.Find (name).gameObject.activeSelf; }

	[Fact]
	public void TheStageListShowsNumbersChecksLabelsStarsAndLocksAndComesBackAtItsScroll ()
	{
		// The status1_1 value of 2 marks 1_1 cleared. The timeUnlocked1_19 key gives Level1 a 19th
		// button, while Level2 keeps 18.
		Seed ("status1_1", 2, "timeUnlocked1_19", 1);
		Start ();
		Assert.Equal (19, Find ("Level1").transform.childCount);
		Assert.Equal (18, Find ("Level2").transform.childCount);
		Assert.Equal ("1", Find ("1_1").transform.Find ("StageText").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (child ("1_1", "Check"));
		Assert.Equal ("Easy", Find ("1_1").transform.Find ("DifText").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal ("Hard", Find ("3_1").transform.Find ("DifText").GetComponent<UnityEngine.UI.Text> ().text);
		// Images in each button minus one: 1 for the cleared 1_1, 5 for 1_18, 0 for 1_19.
		Assert.Equal (new[] { 1, 5, 0 }, new[] { "1_1", "1_18", "1_19" }.Select (n => Find (n).GetComponentsInChildren<UnityEngine.UI.Image> ().Length - 1));
		// 1_2 opens because 1_1 is cleared, 1_3 stays locked, and 1_7 is open with no clears.
		Assert.False (child ("1_2", "Lock"));
		Assert.True (child ("1_3", "Lock"));
		Assert.False (child ("1_7", "Lock"));
		// Clicking the locked 1_3 stays on Home. Opening 1_2 saves the -500 scroll under the key
		// as spelled, and returning Home restores it.
		Run ("drag StageScroll -500 0", "click 1_3");
		Assert.Equal ("Home", Scene);
		Run ("click 1_2");
		Assert.Equal (-500f, PlayerPrefs.GetFloat ("scrpllRectX_StageScroll"));
		Run ("click Home", "wait 1");
		Assert.Equal (-500f, Find ("Content").transform.localPosition.x);
	}

	[Fact]
	public void ALockedStageOpensByRewardAndHomeThenStartsOnTheSecondView ()
	{
		// A locked stage shows the one-unlock alert and escape closes it. The reward then sets
		// status1_2 to 1 and removes the lock.
		Start ("wait 2", "click 1_2");
		Assert.True (Active ("Alert_OneUnLock"));
		Run ("key escape");
		Assert.False (Active ("Alert_OneUnLock"));
		Run ("click 1_2", "click OneUnlockReward", "wait 3");
		Assert.Equal (1, PlayerPrefs.GetInt ("status1_2"));
		Assert.False (child ("1_2", "Lock"));
		// Coming Home from a stage puts the camera at y -100 with camPosiData 0, and ViewStages
		// brings it to 0 within 1.1 seconds.
		Run ("click 1_2", "click Home", "wait 1");
		Assert.Equal (-100f, Camera.main.transform.position.y);
		Assert.Equal (0, PlayerPrefs.GetInt ("camPosiData"));
		Run ("click ViewStages", "wait 1.1");
		Assert.Equal (0f, Camera.main.transform.position.y);
	}

	[Fact]
	public void TabsMoveTheListAndTheBarAndFollowTheScrollWithTheBackgroundColour ()
	{
		// Tab1 puts the bar at 0, the list at -1040 and the background at colour 2. Dragging 1000
		// to the left moves the bar to 300 and the colour to 3.
		Start ("click Tab1", "wait 0.5");
		Assert.Equal (0f, Find ("UnderBar").transform.localPosition.x);
		Assert.Equal (-1040f, Find ("Content").transform.localPosition.x);
		var colours = SingletonMonoBehaviour<TitleSetting>.Instance.LevelColors;
		var material = Get<SpriteRenderer> ("Background").sharedMaterial;
		Assert.Equal (colours[2], material.colors["_ColorOther"]);
		Run ("drag StageScroll -1000 0", "wait 0.5");
		Assert.Equal (300f, Find ("UnderBar").transform.localPosition.x);
		Assert.Equal (colours[3], material.colors["_ColorOther"]);
	}

	[Fact]
	public void EscapeClosesPanelsInOrderThenAsksToExitInTheDevicesLanguage ()
	{
		// Set before Start so the exit dialog is built in Japanese.
		Engine.Language = SystemLanguage.Japanese;
		Start ("wait 2", "click 1_1", "click HintMenuButton", "click Store", "wait 0.5", "click Hint");
		HintManager.Instance.NetworkError ();
		HintManager.Instance.ShowAlert_FreeHint ();
		HintManager.Instance.LoadStart ();
		// One escape closes each panel in this order while the scene stays 1_1; the next escape
		// goes Home, and one more asks to exit.
		var closes = new[] { "LoadingPanel", "StoreMenuBackground", "HintMenuBackground", "HintPanel", "Alert_Error", "Alert_FreeHint" };
		foreach (var panel in closes) {
			Run ("key escape", "wait 0.5");
			Assert.False (Active (panel), panel);
			Assert.Equal ("1_1", Scene);
		}
		Run ("key escape", "wait 1");
		Assert.Equal ("Home", Scene);
		Run ("key escape");
		Assert.True (Printed ("[Dialog] アプリを終了しますか？ [はい] [いいえ]"));
		Run ("dialog yes");
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void EscapeDoesNothingOnceTheBallsMet ()
	{
		// Once the balls have met, escape starts no fade.
		Start ("click 1_1", "collide Ball Ball_B", "key escape");
		Assert.False (FadeManager.Instance.IsFading);
	}

	[Fact]
	public void PagersSnapFlickPassCrossDragsUpAndMoveTheMark ()
	{
		// A 10-unit drag still snaps a whole page to -940. A 700-unit drag reaches -1580. A
		// vertical drag scrolls only the parent, leaving the pages where they were.
		Seed ("index_SelectedBall", 2);
		Start ("drag Pages -10 0", "wait 0.5");
		Assert.Equal (-940f, Find ("PagesContent").transform.localPosition.x);
		Assert.Equal (-1, PlayerPrefs.GetInt ("pageIndex"));
		Assert.Equal (40f, Find ("GreenMark").transform.position.x);
		Run ("drag Pages -700 0", "wait 0.5");
		Assert.Equal (-1580f, Find ("PagesContent").transform.localPosition.x);
		Run ("drag Pages 0 100");
		Assert.Equal (100f, Find ("PageParentContent").transform.localPosition.y);
		Assert.Equal (-1580f, Find ("PagesContent").transform.localPosition.x);
		Run ("click SkinOpen");
		Assert.Equal (340f, Find ("SkinContent").transform.localPosition.y);
	}

	[Fact]
	public void LogosAndLabelsFollowTheLanguage ()
	{
		// With Korean, only the Korean logos and remove-ads label show and the difficulty label is
		// empty; with Japanese, the English logos show with the Japanese remove-ads label.
		Engine.Language = SystemLanguage.Korean;
		Start ();
		Assert.Equal (new[] { false, true, false, true, true }, new[] { "logo_eng", "logo_kor", "Logo_EN", "Logo_KR", "RemoveAds_KR" }.Select (Active));
		Assert.Equal ("", Find ("1_1").transform.Find ("DifText").GetComponent<UnityEngine.UI.Text> ().text);
		Engine.Language = SystemLanguage.Japanese;
		Start ();
		Assert.Equal (new[] { true, true, true, false }, new[] { "logo_eng", "Logo_EN", "RemoveAds_JP", "RemoveAds_EN" }.Select (Active));
	}

	[Fact]
	public void TallScreensScaleTheLogoShiftButtonsAndWidenTheCameras ()
	{
		// At 1125 by 2436 the logo scales to 1.5, the menu shifts to -30 and the stage camera
		// widens to 43. The hints scale by 35/43, and the clear camera matches 43.
		Engine.ScreenWidth = 1125;
		Engine.ScreenHeight = 2436;
		Start ();
		Assert.Equal (1.5f, Find ("Logos").transform.localScale.x);
		Assert.Equal (-30f, Find ("Menu").transform.localPosition.x);
		Run ("click 1_1");
		Assert.Equal (43f, Camera.main.orthographicSize);
		Assert.Equal (-30f, Find ("Next").transform.localPosition.y);
		Assert.Equal (0f, Find ("Restart").transform.localPosition.y);
		Assert.Equal (35f / 43, Find ("Hints").transform.localScale.x);
		Run ("collide Ball Ball_B", "wait 0.1");
		Assert.Equal (43f, Get<Camera> ("Cam_ColorfulBall(Clone)").orthographicSize);
	}

	[Fact]
	public void SmallAnimationsPulseTheEditButtonShineTheHintAndScalePages ()
	{
		// 1_1 and 1_5 are cleared, so the edit button pulses and the pages scale 1.3 and 0.52.
		// After 20.9 seconds the hint grows past 1.1. The remove-ads alert shows at 1_6 only the
		// first time, and a visit to the editor removes the pulse.
		Seed ("status1_1", 2, "status1_5", 2);
		Start ();
		Assert.NotNull (Get<UnlockButtonAnim> ("EditButton"));
		Assert.Equal (1.3f, Find ("Page0").transform.localScale.x, 3);
		Assert.Equal (0.52f, Find ("Page1").transform.localScale.x, 3);
		Run ("wait 20.9");
		Assert.True (Find ("HintManager").transform.localScale.x > 1.1f);
		Run ("click 1_6");
		Assert.True (Active ("Alert_RemoveAds"));
		Run ("click Home", "wait 1", "click 1_6");
		Assert.False (Active ("Alert_RemoveAds"));
		Run ("click Home", "wait 1", "click EditButton", "click EditorBack", "wait 1");
		Assert.Null (Get<UnlockButtonAnim> ("EditButton"));
	}
}
