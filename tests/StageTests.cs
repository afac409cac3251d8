/*
 * Plays stages with the swipe, collide and click commands, checking the cut count, rods, clearing,
 * the stage buttons, restarts, hints and the tutorial. Manager gives direct access to
 * SpriteSlicer2DDemoManager for flags the screen does not show.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Slicing, clearing, the stage buttons, hints, the tutorial.</summary>
public class StageTests : GameTest
{
	static SpriteSlicer2DDemoManager Manager { get { return SpriteSlicer2DDemoManager.Instance; } }

	[Fact]
	public void SwipesCutRodsUntilNoCutIsLeftAndATapCutsNothing ()
	{
		// A zero-length swipe cuts nothing. Two swipes on one line split Rod into Rod_0 and Rod_1
		// at z -1 and use one cut. A third swipe elsewhere reaches 0.
		Start ("click 1_1", "swipe 540 950 540 950");
		Assert.True (Find ("Rod"));
		Assert.Equal ("2", Text ("RemainCut"));
		Run ("swipe 540 1100 540 800", "swipe 540 1100 540 800");
		Assert.Null (Find ("Rod"));
		Assert.Equal (new[] { -1f, -1f }, new[] { "Rod_0", "Rod_1" }.Select (n => Find (n).transform.position.z));
		Assert.Equal ("1", Text ("RemainCut"));
		Run ("swipe 334 500 334 300");
		Assert.Equal ("0", Text ("RemainCut"));
		Assert.False (Active ("RetryCenter"));
		// A swipe with no cuts left leaves Rod2_1, beeps and shows the centre retry; the balls
		// meeting hides it.
		Run ("swipe 540 500 540 300");
		Assert.True (Find ("Rod2_1"));
		Assert.True (SEManager.Instance.Mistake.isPlaying);
		Assert.True (Active ("RetryCenter"));
		Run ("collide Ball Ball_B");
		Assert.False (Active ("RetryCenter"));
	}

	[Fact]
	public void BallsMeetingClearTheStageOnceAndTheClipMovesToTheNextStage ()
	{
		// A clear saves status1_1 as 2 in the file at once. A second collision adds no second
		// colourful ball, and the next stage loads after 2 seconds.
		Start ("click 1_1", "collide Ball Ball_B");
		Assert.True (Manager.IsBallBumped);
		Assert.False (Manager.inputSupporter.activeSelf);
		Assert.Contains ("status1_1\tint\t2", File.ReadAllLines (Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt")));
		Assert.True (Printed ("[Analytics] LevelPer3_3rd 1level_id_per3=0"));
		Find ("Ball").SendMessage ("OnCollisionEnter2D", new Collision2D (Find ("Ball_B")));
		Assert.Single (Engine.Objects, g => g.name == "Ball_Colorful(Clone)");
		Run ("wait 1");
		Assert.Equal ("1_1", Scene);
		Run ("wait 1");
		Assert.Equal ("1_2", Scene);
	}

	[Fact]
	public void StageButtonsMoveBetweenScenesAndStopOnceTheBallsMet ()
	{
		// 1_1 has no Back, so BackScene only logs. NextDirect to an uncleared stage logs its
		// interstitial message, and Next from a user stage returns Home.
		Start ("click 1_1");
		Assert.False (Active ("Back"));
		Manager.BackScene ();
		Assert.True (Printed ("このシーンでは戻れない"));
		Run ("click Next", "wait 1");
		Assert.Equal ("1_2", Scene);
		Run ("click Back", "wait 1");
		Assert.Equal ("1_1", Scene);
		Run ("click NextDirect");
		Assert.True (Printed ("次のステージクリアしてないからインステ出すね。"));
		Run ("wait 1", "click Home", "wait 1");
		Assert.Equal ("Home", Scene);
		Run ("click UserStageButton", "click Next", "wait 1");
		Assert.Equal ("Home", Scene);
		// After the balls meet, Restart, Home and Next start no fade.
		Run ("click 1_1", "collide Ball Ball_B", "click Restart", "click Home", "click Next");
		Assert.False (FadeManager.Instance.IsFading);
	}

	[Fact]
	public void RestartReloadsAndEveryFifthOffersAFreeHint ()
	{
		Start ("click 1_1");
		// Four restarts show no alert. The fifth resets timeScale from 0.5 to 1 and offers the
		// free hint, which counts down and closes after 10.1 seconds.
		for (int i = 1; i <= 4; i++) Run ("click Restart", "wait 1");
		Assert.False (Active ("Alert_FreeHint"));
		Time.timeScale = 0.5f;
		Run ("click Restart");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Active ("Alert_FreeHint"));
		Assert.Equal ("1_1", Scene);
		Run ("wait 5");
		Assert.Equal ("5", Text ("Count"));
		Run ("wait 5.1");
		Assert.False (Active ("Alert_FreeHint"));
	}

	[Fact]
	public void TheFirstHintOfAStageSpendsOneAndWithNoneLeftTheHintMenuOpens ()
	{
		// The first hint on a stage spends one, while reopening it on that stage does not. With
		// none left, the hint menu opens instead.
		Start ("click 1_1", "click Hint");
		Assert.Equal ("1", Text ("RemainHint"));
		Assert.True (Active ("HintPanel"));
		Run ("click HintPanelClose", "click Hint");
		Assert.Equal ("1", Text ("RemainHint"));
		Run ("click Next", "wait 1", "click Hint", "click Next", "wait 1");
		Assert.Equal ("0", Text ("RemainHint"));
		Run ("click Hint", "wait 0.5");
		Assert.False (Active ("HintPanel"));
		Assert.True (Active ("HintMenuBackground"));
		Assert.Equal (0f, Find ("HintMenu").transform.position.y);
		Run ("click HintMenuClose", "wait 0.5");
		Assert.False (Active ("HintMenuBackground"));
	}

	[Fact]
	public void TheTutorialHidesButtonsMovesItsGuideOnTheFirstCutAndGoesHome ()
	{
		// The tutorial hides the stage buttons. The first cut removes the hand and moves the guide
		// to y -300, and its clear goes Home.
		Start ("click StartButton");
		Assert.False (Active ("Buttons(Clone)"));
		Run ("swipe 540 1100 540 800", "wait 1");
		Assert.Null (Find ("Hand"));
		Assert.Equal (-300f, Find ("CutStart").transform.position.y);
		Run ("collide Ball Ball_B", "wait 3");
		Assert.Equal ("Home", Scene);
	}
}
