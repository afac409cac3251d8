// Stand-ins for the device plug-ins: Everyplay (a recording flag), the share sheet (SocialConnector), the native
// dialog (DialogManager: printed, answered by the host's `dialog yes|no`), runtime permissions (the device
// grants what is asked) and UnbiasedTime (the device clock).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Everyplay
{
	static bool recording;
	public static bool IsRecording () { return recording; }
	public static void StopRecording () { recording = false; }
	public static void StartRecording () { recording = true; }
}

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share (string text, string url, string textureUrl)
		{
			Debug.Log ("[Share] " + text + (string.IsNullOrEmpty (url) ? string.Empty : " " + url)
				+ " | image " + textureUrl + (File.Exists (textureUrl) ? " (exists)" : " (missing)"));
		}
	}
}

public class DialogManager
{
	static DialogManager instance;
	public static DialogManager Instance { get { return instance ?? (instance = new DialogManager ()); } }
	string decide = "OK", cancel = "Cancel", close = "Close";
	Action<bool> answer;

	public void SetLabel (string decide, string cancel, string close)
	{
		this.decide = decide;
		this.cancel = cancel;
		this.close = close;
	}
	public void ShowSelectDialog (string message, Action<bool> del)
	{
		answer = del;
		Debug.Log ("[Dialog] " + message + " [" + decide + "] [" + cancel + "] [" + close + "]");
	}
	/// <summary>The user's tap: decide (true) or cancel (false).</summary>
	public void Answer (bool decided)
	{
		var a = answer;
		answer = null;
		if (a != null) a (decided);
	}
}

public static class RuntimePermissionHelper
{
	static HashSet<string> granted = new HashSet<string> ();
	public static void RequestPermission (string[] permissions)
	{
		foreach (var p in permissions) {
			granted.Add (p);
			Debug.Log ("[Permission] granted " + p);
		}
	}
	public static bool HasPermission (string permission) { return granted.Contains (permission); }
}

public class UnbiasedTime
{
	static UnbiasedTime instance;
	public static UnbiasedTime Instance { get { return instance ?? (instance = new UnbiasedTime ()); } }
	public DateTime Now () { return DateTime.Now; }
}
