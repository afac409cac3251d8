/*
 * Checks the skin menu, the unlock texts and the clock behind time-based skins. Seeded clears and
 * a seeded time_gameStart give SkinUnlocker known progress. The tests then read the skin buttons
 * under SkinContent, the texts UnlockText returns, and the saved time_gameStart string across
 * pause, resume and quit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Skins, the skin clock, and SkinUnlocker's rules.</summary>
public class SkinTests : GameTest
{
	/// <summary>
	/// Skin button at the given position under SkinContent.
	/// </summary>
	static Transform ball (int index) { return Find ("SkinContent").transform.GetChild (index); }

	[Fact]
	public void SkinsUnlockByClearsAreChosenByTapOrScrollAndDressTheBalls ()
	{
		// Three seeded clears unlock skin 1, shown white with its badge, while skin 2 stays black.
		// Picking skin 1 saves index 1 and dresses both balls.
		Seed ("status1_1", 2, "status1_2", 2, "status2_1", 2);
		Start ();
		Assert.Equal (20, Find ("SkinContent").transform.childCount);
		Assert.Equal (Color.white, ball (1).GetComponent<Image> ().color);
		Assert.Equal (Color.black, ball (2).GetComponent<Image> ().color);
		Assert.True (ball (1).GetChild (1).gameObject.activeSelf);
		Assert.True (Active ("SkinAlert"));
		Run ("wait 0.5", "click SkinOpen", "drag SkinScroll 0 440", "wait 0.2");
		Assert.True (Active ("Locked"));
		Assert.Equal ("2/5 (Lv.1)", Text ("UnlockText"));
		Run ("click Ball_0(Clone)", "wait 0.2", "click SkinChange");
		Assert.Equal (1, PlayerPrefs.GetInt ("index_SelectedBall"));
		Assert.False (Active ("SkinMenu"));
		Run ("click 1_1");
		Assert.Equal ("ball_1", Get<SpriteRenderer> ("Ball").sprite.name);
		Assert.Equal ("ball_1", Get<SpriteRenderer> ("Ball_B").sprite.name);
	}

	[Fact]
	public void UnlockTextsCountClearsInAllOrOneLevelAndHoursWithTheirIcon ()
	{
		// The start time is 30 hours ago. Skin 4 counts all clears (5/12), skin 2 counts level 1
		// (1/5), skin 13 counts level 3 (4/5), and skin 9 shows just under 18 hours left.
		Seed ("status1_1", 2, "status3_1", 2, "status3_2", 2, "status3_3", 2, "status3_4", 2, "time_gameStart", DateTime.Now.AddHours (-30).ToBinary ().ToString ());
		Start ();
		var unlocker = Get<SkinUnlocker> ("SkinUnlocker");
		Assert.Equal ("5/12", unlocker.UnlockText (4));
		Assert.Equal ("1/5 (Lv.1)", unlocker.UnlockText (2));
		Assert.Equal ("4/5 (Lv.3)", unlocker.UnlockText (13));
		Assert.Equal ("", unlocker.UnlockText (6));
		Assert.StartsWith ("17:59:5", unlocker.UnlockText (9));
		Assert.True (Find ("TimeImage").activeSelf);
		Assert.False (Find ("CheckImage").activeSelf);
		Assert.Equal ("", unlocker.UnlockText (20));
		Run ("wait 1.1");
		Assert.StartsWith ("6:00:0", Text ("TimeLeft"));
	}

	[Fact]
	public void TheSkinClockKeepsItsStartAcrossPauseAndQuit ()
	{
		// Pausing saves a start time within the last minute. After it is set to 2 hours ago,
		// resuming shows 2:00:0, and quitting writes it as the third tab-separated field of the
		// file's last line.
		Start ("pause");
		var saved = DateTime.FromBinary (long.Parse (PlayerPrefs.GetString ("time_gameStart")));
		Assert.True ((DateTime.Now - saved).TotalMinutes < 1);
		PlayerPrefs.SetString ("time_gameStart", DateTime.Now.AddHours (-2).ToBinary ().ToString ());
		Run ("resume", "wait 1.1");
		Assert.StartsWith ("2:00:0", Text ("TimeLeft"));
		Engine.Quit ();
		Assert.Equal (PlayerPrefs.GetString ("time_gameStart"), System.IO.File.ReadAllLines (System.IO.Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"))[^1].Split ('\t')[2]);
	}
}
