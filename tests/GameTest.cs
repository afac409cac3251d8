using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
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

	public void Dispose ()
	{
		Assert.Empty (Engine.Errors);
		Engine.Reset (data);
		Directory.Delete (data, true);
	}
}
