// The start: plays Unity's part. Builds the build list, starts build index 0, then reads one command a line
// from standard input and prints what the game prints.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	static int Main (string[] args)
	{
		string data = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".unity-game-data");
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--lang") Engine.Language = (SystemLanguage)Enum.Parse (typeof (SystemLanguage), args[i + 1], true);
			else if (args[i] == "--screen") {
				var wh = args[i + 1].Split ('x');
				Engine.ScreenWidth = int.Parse (wh[0]);
				Engine.ScreenHeight = int.Parse (wh[1]);
			} else if (args[i] == "--data") data = args[i + 1];
		}
		Start (data);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "quit") break;
			try {
				Run (line);
			} catch (Exception e) {
				Engine.Output ("(" + e.Message + ") " + line);
			}
		}
		Engine.Quit ();
		return 0;
	}

	/// <summary>A clean world with PlayerPrefs in dataPath, on build index 0, its first frame run.</summary>
	public static void Start (string dataPath)
	{
		Scenes.Setup ();
		Engine.Reset (dataPath);
		Engine.LoadScene (0);
		Frames (1);
	}

	static string scene;
	static void Frames (int count)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame ();
			if (scene != Engine.ActiveScene) Engine.Output ("-- scene " + (scene = Engine.ActiveScene));
		}
	}

	/// <summary>The active object of that name, else an inactive one.</summary>
	public static GameObject Find (string name)
	{
		var all = Engine.Objects.Where (g => g.name == name).ToList ();
		return all.FirstOrDefault (g => g.activeInHierarchy) ?? all.FirstOrDefault ();
	}

	public static void Run (string line)
	{
		var w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Func<int, float> f = i => float.Parse (w[i], CultureInfo.InvariantCulture);
		GameObject g = w.Length > 1 ? Find (w[1]) : null;
		switch (w[0]) {
		case "click":
			var button = g ? g.GetComponent<Button> () : null;
			if (button == null || !g.activeInHierarchy || !button.enabled) {
				Engine.Output ("(no active button " + w[1] + ")");
				return;
			}
			button.onClick.Invoke ();
			break;
		case "swipe":
			Engine.Mouse (f (1), f (2), true);
			Frames (1);
			for (int i = 1; i <= 4; i++) {
				Engine.Mouse (f (1) + (f (3) - f (1)) * i / 4, f (2) + (f (4) - f (2)) * i / 4, true);
				Frames (1);
			}
			Engine.Mouse (f (3), f (4), false);
			break;
		case "collide":
			if (g && g.activeInHierarchy) g.SendMessage ("OnCollisionEnter2D", new Collision2D (Find (w[2])));
			break;
		case "drag":
			var drag = new PointerEventData { delta = new Vector2 (f (2), f (3)) };
			foreach (var h in g.GetComponents<IInitializePotentialDragHandler> ()) h.OnInitializePotentialDrag (drag);
			foreach (var h in g.GetComponents<IBeginDragHandler> ()) h.OnBeginDrag (drag);
			foreach (var h in g.GetComponents<IDragHandler> ()) h.OnDrag (drag);
			foreach (var h in g.GetComponents<IEndDragHandler> ()) h.OnEndDrag (drag);
			break;
		case "mouse":
			Engine.Mouse (f (1), f (2), false);
			break;
		case "enter":
			foreach (var h in g.GetComponents<IPointerEnterHandler> ()) h.OnPointerEnter (new PointerEventData ());
			break;
		case "exit":
			foreach (var h in g.GetComponents<IPointerExitHandler> ()) h.OnPointerExit (new PointerEventData ());
			break;
		case "key":
			Engine.Key (KeyCode.Escape);
			break;
		case "wait":
			Frames ((int)Math.Round (f (1) * 60));
			return;
		case "pause":
		case "resume":
			Engine.Pause (w[0] == "pause");
			break;
		case "dialog":
			DialogManager.Instance.Answer (w[1] == "yes");
			break;
		case "show":
			var name = string.Join (" ", w.Skip (1));
			if (g = Find (name)) show (g.transform, "");
			else Engine.Output ("(no object " + name + ")");
			return;
		case "prefs":
			foreach (var l in PlayerPrefs.Lines ()) Engine.Output (l);
			return;
		default:
			Engine.Output ("commands: click NAME | swipe X1 Y1 X2 Y2 | collide NAME OTHER | drag NAME DX DY | mouse X Y | enter NAME | exit NAME | key escape | wait SECONDS | pause | resume | dialog yes|no | show NAME | prefs | quit");
			return;
		}
		Frames (2);
	}

	static void show (Transform t, string indent)
	{
		var g = t.gameObject;
		var s = indent + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + t.position + (t.localScale == Vector3.one ? "" : " scale " + t.localScale);
		foreach (var c in g.GetComponents<Component> ()) {
			if (c is Text text) s += " text \"" + text.text + "\" colour " + text.color;
			if (c is Image image) s += " colour " + image.color + (image.sprite ? " sprite " + image.sprite.name : "");
			if (c is SpriteRenderer sr) {
				if (sr.sprite) s += " sprite " + sr.sprite.name;
				if (sr.sharedMaterial) s += " material" + string.Concat (sr.sharedMaterial.colors.Select (p => " " + p.Key + " " + p.Value));
			}
			if (c is AudioSource audio) s += " clip " + (audio.clip ? audio.clip.name : "none") + " volume " + audio.volume + (audio.isPlaying ? " playing" : " stopped");
			if (c is Camera camera) s += " size " + camera.orthographicSize + " rect " + camera.rect;
		}
		Engine.Output (s);
		foreach (Transform child in t) show (child, indent + "  ");
	}
}
