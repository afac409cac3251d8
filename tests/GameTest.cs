using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world: no objects, PlayerPrefs in a new temporary folder, time at zero,
/// the stand-ins' test settings off. It fails if the game threw anywhere.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Log = new List<string> ();
	readonly string data = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ());

	protected GameTest ()
	{
		Engine.Output = Log.Add;
		Engine.Language = SystemLanguage.English;
		Engine.ScreenWidth = 1080;
		Engine.ScreenHeight = 1920;
		MoPubAndroid.NoFill = AppLovin.NoFill = false;
		UnityPurchasing.StoreReachable = true;
	}

	/// <summary>Saved PlayerPrefs (key, int or string value pairs) that the next Start reads.</summary>
	protected void Seed (params object[] pairs)
	{
		Directory.CreateDirectory (data);
		for (int i = 0; i < pairs.Length; i += 2) File.AppendAllText (Path.Combine (data, "PlayerPrefs.txt"), pairs[i] + (pairs[i + 1] is string ? "\tstring\t" : "\tint\t") + pairs[i + 1] + "\n");
	}

	/// <summary>Starts on Home, as the program does, then runs the commands.</summary>
	protected void Start (params string[] commands)
	{
		Host.Start (data);
		Run (commands);
	}
	protected void Run (params string[] commands)
	{
		foreach (var c in commands) Host.Run (c);
	}
	protected static GameObject Find (string name) { return Host.Find (name); }
	protected static T Get<T> (string name) { return Find (name).GetComponent<T> (); }
	protected bool Printed (string text) { return Log.Exists (l => l.Contains (text)); }
	protected static bool Active (string name) { var g = Find (name); return g && g.activeInHierarchy; }
	protected static string Text (string name) { return Get<Text> (name).text; }
	protected static string Scene { get { return Engine.ActiveScene; } }

	public void Dispose ()
	{
		Assert.Empty (Engine.Errors);
		Engine.Reset (data);
		Directory.Delete (data, true);
	}
}
