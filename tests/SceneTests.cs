/*
 * Checks the screens that leave the stage loop: sharing from Home, stages and user stages, and the
 * screenshot panel that follows the pointer. It also covers the one music player kept across
 * scenes, and the stage editor with its views and its clear scene. Tests read the Log for share
 * and beep output and read files under Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Sharing, music, the editor's views, the editor and user stages.</summary>
public class SceneTests : GameTest
{
	[Fact]
	public void SharesReachTheShareSheetWithTheirTextAndImage ()
	{
		Engine.Language = SystemLanguage.Japanese;
		// Sharing writes image.png and logs the text. After the file is deleted, ShareTitle writes
		// it again, and a released user stage adds its ID to the share.
		Start ("click Share", "wait 1.1");
		Assert.True (Printed ("をプレイしてるよ"));
		Assert.True (Printed ("image.png (exists)"));
		File.Delete (Path.Combine (Application.persistentDataPath, "image.png"));
		Run ("click ShareTitle", "wait 0.1");
		Assert.True (Printed ("image.png (exists)"));
		Run ("click EditButton", "click Play", "collide Ball Ball_B", "wait 3");
		UserStageManager.Instance.CurrentStageID = "42";
		UserStageManager.Instance.CurrentIsReleased = true;
		Run ("click Share", "wait 0.1");
		Assert.True (Printed ("[Share] STAGE ID : 42"));
	}

	[Fact]
	public void TheScreenshotPanelSlidesInFollowsThePointerAndClosesWhenDraggedOut ()
	{
		// At 2.9 seconds the close button is still hidden, and by 3.6 the panel sits at (-150,
		// 400, 0). A click on it shares the stage.
		Start ("click 1_1", "click ScShoOpen", "wait 2.9");
		Assert.False (Active ("ButtonClose"));
		Run ("wait 0.7");
		Assert.Equal (new Vector3 (-150, 400, 0), Find ("ScShoBack").transform.position);
		Run ("click ScShoBack", "wait 0.1");
		Assert.True (Printed ("[Share] Stage1_1"));
		Log.Clear ();
		// Moving the pointer 10 right and 10 down moves the panel by the same amount.
		Run ("mouse 100 800", "enter ScShoBack", "mouse 110 790");
		Assert.Equal (new Vector3 (-140, 390, 0), Find ("ScShoBack").transform.position);
		// A click after moving the pointer 200 to the right shares nothing, and leaving the panel
		// drops it to y -600.
		Run ("mouse 300 800", "click ScShoBack", "exit ScShoBack", "wait 1");
		Assert.False (Printed ("[Share]"));
		Assert.Equal (-600f, Find ("ScShoBack").transform.position.y, 0);
	}

	[Fact]
	public void OneMusicPlayerLastsAcrossScenesKeepsItsClipAndItsSavedMute ()
	{
		// With isEnabledBGM seeded to 1 the volume reads 0, and the same player and home clip last
		// across scenes while the clip keeps playing.
		Seed ("isEnabledBGM", 1);
		Start ("click Music");
		var bgm = MainSoundScript.Instance;
		Assert.Equal (0f, bgm.AS.volume);
		Assert.Equal ("bgm_home", bgm.AS.clip.name);
		Run ("click 1_1", "click Home", "wait 1", "click Music");
		Assert.Same (bgm, MainSoundScript.Instance);
		Assert.Single (Engine.Objects, g => g.name == "BGM(Clone)");
		Assert.True (bgm.AS.time > 1);
		Run ("click SoundOn");
		Assert.Equal (1f, bgm.AS.volume);
		Run ("click SoundOff");
		Assert.Equal (0f, bgm.AS.volume);
	}

	[Fact]
	public void TheEditorPlaysItsStageBeepsOutsideTheAreaAndClearsWithoutSaving ()
	{
		// Before Play the ball is hidden, and Cut2 leaves 2 cuts. After one ViewNext, a swipe with
		// the camera at x 30 beeps and keeps the count; after two more, the same swipe uses a cut.
		Start ("wait 11", "click EditButton");
		Assert.False (Active ("Ball"));
		Run ("click Play", "click Cut2");
		Assert.Equal ("2", Text ("RemainCut"));
		Run ("click ViewNext", "swipe 540 1100 540 800");
		Assert.Equal (30f, Camera.main.transform.position.x);
		Assert.True (SEManager.Instance.Mistake.isPlaying);
		Assert.Equal ("2", Text ("RemainCut"));
		Run ("click ViewNext", "click ViewNext", "swipe 540 1100 540 800");
		Assert.Equal ("1", Text ("RemainCut"));
		// The editor's clear goes to Cleared_Editor with no interstitial and no saved status.
		// Escape returns to the editor, then Home, and a new play starts again at 3 cuts.
		Run ("collide Ball Ball_B", "wait 3");
		Assert.Equal ("Cleared_Editor", Scene);
		Assert.False (Printed ("interstitial on screen"));
		Assert.Equal (0, PlayerPrefs.GetInt ("statusEditor"));
		Run ("key escape", "wait 1");
		Assert.Equal ("Editor", Scene);
		Run ("key escape", "wait 1");
		Assert.Equal ("Home", Scene);
		Run ("click UserStageButton", "key escape", "wait 1");
		Assert.Equal ("Home", Scene);
		Run ("click EditButton", "wait 1", "click Play", "click ViewNext", "swipe 540 1100 540 800");
		Assert.Equal ("3", Text ("RemainCut"));
	}

	[Fact]
	public void OnATallScreenTheEditorsClearCameraKeepsNineBySixteen ()
	{
		// On a 1125 by 2436 screen the clear camera's rect starts at y 0.2, keeps 9:16 in pixels
		// and stays centred.
		Engine.ScreenWidth = 1125;
		Engine.ScreenHeight = 2436;
		Start ("click EditButton", "click Play", "collide Ball Ball_B", "wait 0.1");
		var rect = Get<Camera> ("Cam_ColorfulBall(Clone)").rect;
		Assert.Equal (0.2f, rect.y, 3);
		Assert.Equal (9f / 16, rect.width * 1125 / (rect.height * 2436), 3);
		Assert.Equal (0.5f, rect.x + rect.width / 2, 3);
	}
}
