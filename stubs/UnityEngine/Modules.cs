// Stand-in for the Unity engine: time, input, screen, application, PlayerPrefs, scenes, resources and the
// plain components the scripts touch (camera, audio, sprites, 2D bodies and colliders, lines).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SystemLanguage { Arabic, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Russian, Spanish, Unknown }
	public enum RuntimePlatform { Android, IPhonePlayer, OSXEditor, WindowsEditor }
	public enum KeyCode { None, Escape }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		/// <summary>
		/// Only button 0 exists here, and the other buttons always read false. In Unity, 1 and 2
		/// are the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButton (int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static string persistentDataPath { get { return Engine.DataPath; } }
		/// <summary>
		/// This only raises a flag. In Unity, Application.Quit ends the player.
		/// </summary>
		public static void Quit () { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Output (message == null ? "Null" : message.ToString ()); }
		public static void LogError (object message) { Engine.Output ("Error: " + message); }
	}

	public static class Resources
	{
		public static Object Load (string path) { return Engine.LoadPrefab (path); }
	}

	/// <summary>Kept in PlayerPrefs.txt under Application.persistentDataPath, one "key, type, value" line each.</summary>
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		static string file { get { return Path.Combine (Engine.DataPath, "PlayerPrefs.txt"); } }

		public static int GetInt (string key, int defaultValue = 0) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { object v; return values.TryGetValue (key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { object v; return values.TryGetValue (key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
		public static IEnumerable<string> Lines ()
		{
			return values.Select (p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" +
				Convert.ToString (p.Value, CultureInfo.InvariantCulture).Replace ("\n", "\\n"));
		}
		public static void Save () { File.WriteAllLines (file, Lines ()); }
		internal static void Load ()
		{
			values.Clear ();
			if (!File.Exists (file)) return;
			foreach (var line in File.ReadAllLines (file)) {
				var p = line.Split ('\t');
				if (p.Length != 3) continue;
				var v = p[2].Replace ("\\n", "\n");
				values[p[0]] = p[1] == "int" ? int.Parse (v) : p[1] == "float" ? (object)float.Parse (v, CultureInfo.InvariantCulture) : v;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect (0, 0, 1, 1);
		public static Camera main
		{
			get {
				return Engine.objects.Where (g => g.activeInHierarchy && g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c && c.enabled);
			}
		}
		float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }
		/// <summary>Orthographic: (0,0) is the bottom left of the view, (1,1) the top right; z is added to the camera's.</summary>
		public Vector3 ViewportToWorldPoint (Vector3 v)
		{
			// Only the camera's position is used: the projection is always orthographic and the
			// rotation is ignored. Unity honours both.
			var p = transform.position;
			return new Vector3 (p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 s)
		{
			return ViewportToWorldPoint (new Vector3 ((s.x / Screen.width - rect.x) / rect.width, (s.y / Screen.height - rect.y) / rect.height, s.z));
		}
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startedAt;
		/// <summary>
		/// This keeps counting real seconds since Play. It does not wrap on loop or stop at the
		/// clip's end or after Stop, whereas Unity's time is the playback position within the clip.
		/// </summary>
		public float time { get { return Time.realtimeSinceStartup - startedAt; } }
		public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); } }
		public void Play () { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop () { playing = false; }
	}
	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Material sharedMaterial;
	}
	public class Material : Object
	{
		public Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public void SetColor (string property, Color c) { colors[property] = c; }
	}
	public class Texture2D : Object
	{
		/// <summary>A blank 1x1 PNG: there is no renderer to draw one.</summary>
		public byte[] EncodeToPNG ()
		{
			return Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
		}
	}
	public static class ScreenCapture
	{
		public static void CaptureScreenshot (string fileName)
		{
			File.WriteAllBytes (Path.Combine (Application.persistentDataPath, fileName), new Texture2D ().EncodeToPNG ());
		}
	}
	public class LineRenderer : Component
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition (int index, Vector3 p) { positions[index] = p; }
	}
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to) { }
	}

	/// <summary>
	/// These are plain data with no physics step, so bodies never move. The frame loop also sends
	/// no collision messages.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}
	public class CircleCollider2D : Collider2D { }
	public class Collision2D
	{
		public Collision2D (GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	namespace SceneManagement
	{
		public struct Scene
		{
			public string name { get; internal set; }
			public int buildIndex { get; internal set; }
		}
		public static class SceneManager
		{
			public static int sceneCountInBuildSettings { get { return Engine.BuildList.Length; } }
			public static Scene GetActiveScene () { return new Scene { name = Engine.activeScene, buildIndex = Array.IndexOf (Engine.BuildList, Engine.activeScene) }; }
			/// <summary>Loads at the end of the frame, as Unity does.</summary>
			public static void LoadScene (string name) { LoadSceneAsync (name); }
			public static void LoadScene (int index) { LoadSceneAsync (index >= 0 && index < Engine.BuildList.Length ? Engine.BuildList[index] : "#" + index); }
			public static AsyncOperation LoadSceneAsync (string name)
			{
				var op = new AsyncOperation { scene = name };
				Engine.loads.Add (op);
				return op;
			}
		}
	}

	namespace U2D
	{
		public class SpriteAtlas : Object
		{
			public List<Sprite> sprites = new List<Sprite> ();
			/// <summary>
			/// This returns the stored sprite itself, whereas Unity's SpriteAtlas.GetSprite returns
			/// a clone of it.
			/// </summary>
			public Sprite GetSprite (string name) { return sprites.FirstOrDefault (s => s.name == name); }
		}
	}

	namespace Analytics
	{
		public static class Analytics
		{
			public static void CustomEvent (string eventName, IDictionary<string, object> data)
			{
				// This only logs the event, and unlike Unity it returns no AnalyticsResult.
				Debug.Log ("[Analytics] " + eventName + " " + string.Join (", ", data.Select (p => p.Key + "=" + p.Value)));
			}
		}
	}
}
