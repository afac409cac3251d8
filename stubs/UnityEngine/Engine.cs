// Stand-in for the Unity engine: the player loop and the host's controls (build list, scene and prefab
// builders, one frame, input, application pause and quit, a clean world for tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<GameObject> pending = new List<GameObject> ();
		static int building, prefabMode;
		static Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>> ();
		internal static List<AsyncOperation> loads = new List<AsyncOperation> ();
		internal static string activeScene = string.Empty;
		internal static int frameCount;

		public static string[] BuildList = new string[0];
		/// <summary>Builds the objects of the named scene; they wake once it returns.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Builds the prefab a Resources.Load path names, or returns null.</summary>
		public static Func<string, Object> PrefabBuilder;
		public static Action<string> Output = Console.WriteLine;
		public static List<string> Errors = new List<string> ();
		public static int ScreenWidth = 1080, ScreenHeight = 1920;
		public static SystemLanguage Language = SystemLanguage.English;
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static string DataPath = ".";
		public static bool QuitRequested;
		public static IEnumerable<GameObject> Objects { get { return objects.ToList (); } }
		public static string ActiveScene { get { return activeScene; } }

		internal static Vector3 mouse;
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		/// <summary>Destroys every object and starts over with PlayerPrefs read from dataPath.</summary>
		public static void Reset (string dataPath)
		{
			foreach (var g in objects.ToList ()) if (g && g.transform.parent == null) Destroy (g);
			objects.Clear (); coroutines.Clear (); pending.Clear (); prefabs.Clear (); timers.Clear (); loads.Clear (); keys.Clear (); Errors.Clear ();
			building = prefabMode = frameCount = 0;
			activeScene = string.Empty;
			Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; Time.time = Time.realtimeSinceStartup = Time.deltaTime = Time.unscaledDeltaTime = 0;
			mouse = Vector3.zero; mouseHeld = mouseDown = mouseUp = QuitRequested = false;
			AudioListener.volume = 1;
			DataPath = dataPath;
			Directory.CreateDirectory (dataPath);
			PlayerPrefs.Load ();
		}

		public static void LoadScene (int index) { LoadNow (BuildList[index]); }

		internal static void Register (GameObject g)
		{
			if (prefabMode > 0) return;
			g.registered = true;
			objects.Add (g);
			if (building > 0) pending.Add (g);
		}
		internal static bool IsLive (GameObject g) { return g.registered && building == 0 && g.activeInHierarchy; }

		/// <summary>Objects made inside wake together once make returns, their fields set, as a scene's do.</summary>
		public static T Build<T> (Func<T> make)
		{
			building++;
			try { return make (); } finally {
				if (--building == 0) {
					var list = pending.ToList ();
					pending.Clear ();
					foreach (var g in list) if (g && g.activeInHierarchy) Activate (g);
				}
			}
		}
		/// <summary>Objects made inside are a prefab: outside the world until instantiated.</summary>
		public static T Prefab<T> (Func<T> make)
		{
			prefabMode++;
			try { return make (); } finally { prefabMode--; }
		}
		internal static Object LoadPrefab (string path)
		{
			Object o;
			if (!prefabs.TryGetValue (path, out o)) prefabs[path] = o = PrefabBuilder == null ? null : Prefab (() => PrefabBuilder (path));
			return o;
		}

		// ---------------- lifecycle

		internal static void Activate (GameObject g)
		{
			if (!g.registered || building > 0) return;
			foreach (var t in g.transform.all ().ToList ()) {
				var go = t.gameObject;
				if (!go || !go.activeInHierarchy) continue;
				foreach (var c in go.components.ToList ()) {
					if (!go) break;
					Wake (c);
				}
			}
		}
		internal static void Wake (Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken) {
				c.awoken = true;
				Invoke (c, "Awake");
			}
			var b = c as Behaviour;
			if (b != null && !b.destroyed && b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy) Enable (b);
		}
		internal static void Enable (Behaviour b)
		{
			b.enabledCalled = true;
			Invoke (b, "OnEnable");
		}
		internal static void Disable (Behaviour b)
		{
			if (!b.enabledCalled) return;
			b.enabledCalled = false;
			Invoke (b, "OnDisable");
		}
		internal static void Deactivate (GameObject g)
		{
			foreach (var t in g.transform.all ().ToList ()) {
				foreach (var c in t.gameObject.components.ToList ()) {
					if (c is Behaviour) Disable ((Behaviour)c);
					coroutines.ForEach (r => { if (r.owner == c) r.done = true; });
				}
			}
		}
		/// <summary>
		/// Destruction takes effect at once here, including OnDisable and OnDestroy. Unity's
		/// Object.Destroy instead waits until after the current Update loop, so in Unity the object
		/// stays usable for the rest of the frame.
		/// </summary>
		internal static void Destroy (Object o)
		{
			if (!o) return;
			var g = o as GameObject;
			if (g != null) {
				var all = g.transform.all ().ToList ();
				if (g.transform.parent != null) g.transform.parent.children.Remove (g.transform);
				foreach (var t in all) {
					foreach (var c in t.gameObject.components.ToList ()) kill (c);
					t.gameObject.destroyed = true;
					objects.Remove (t.gameObject);
				}
			} else if (o is Component) {
				kill ((Component)o);
				((Component)o).gameObject.components.Remove ((Component)o);
			} else {
				o.destroyed = true;
			}
		}
		static void kill (Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour) Disable ((Behaviour)c);
			if (c.awoken) Invoke (c, "OnDestroy");
			c.destroyed = true;
			coroutines.ForEach (r => { if (r.owner == c) r.done = true; });
		}

		/// <summary>The most derived method of that name, public or not, as Unity finds its messages.</summary>
		internal static MethodInfo FindMethod (Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue (key, out m)) return m;
			for (var t = type; m == null && t != null && t != typeof (MonoBehaviour) && t != typeof (Component); t = t.BaseType) {
				m = t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault (x => x.Name == name);
			}
			return methods[key] = m;
		}
		internal static void Invoke (Component c, string name, params object[] args)
		{
			var m = FindMethod (c.GetType (), name);
			if (m != null) Call (c, m, m.GetParameters ().Length == 0 ? null : args);
		}
		internal static object Call (object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
				return null;
			}
		}
		internal static void Report (Exception e)
		{
			Errors.Add (e.ToString ());
			Output ("Exception: " + e);
		}

		// ---------------- frames

		public static void After (float realSeconds, Action action)
		{
			timers.Add (new KeyValuePair<float, Action> (Time.realtimeSinceStartup + realSeconds, action));
		}

		/// <summary>One frame of dt real seconds: timers, Start, Update, coroutines, end of frame, scene loads.</summary>
		public static void Frame (float dt = 1f / 60)
		{
			frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			foreach (var t in timers.Where (t => t.Key <= Time.realtimeSinceStartup).ToList ()) {
				timers.Remove (t);
				try { t.Value (); } catch (Exception e) { Report (e); }
			}
			// Only Start and Update are sent from the frame loop. Unlike Unity, there is no
			// FixedUpdate or LateUpdate pass.
			var live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var b in live) {
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					Invoke (b, "Start");
				}
			}
			foreach (var b in live) if (b.started && b.isActiveAndEnabled) Invoke (b, "Update");
			foreach (var c in coroutines.ToList ()) {
				if (!c.done && !c.endOfFrame && c.frame < frameCount && Time.time >= c.until && Time.realtimeSinceStartup >= c.untilReal) Step (c);
			}
			foreach (var c in coroutines.ToList ()) if (!c.done && c.endOfFrame) Step (c);
			coroutines.RemoveAll (c => c.done);
			mouseDown = mouseUp = false;
			keys.Clear ();
			var load = loads.FirstOrDefault (l => l.allowSceneActivation);
			if (load != null) {
				loads.Clear ();
				LoadNow (load.scene);
			}
		}

		internal static void Step (Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) {
				c.done = true;
				return;
			}
			try {
				if (!c.routine.MoveNext ()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				Report (e);
				c.done = true;
				return;
			}
			// Only the three wait types checked here change the timing. Any other yielded value,
			// such as a started Coroutine or an AsyncOperation, resumes on the next frame, whereas
			// Unity waits for it to finish.
			var y = c.routine.Current;
			c.frame = frameCount;
			c.endOfFrame = y is WaitForEndOfFrame;
			c.until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : -1;
			c.untilReal = y is WaitForSecondsRealtime ? Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds : -1;
		}

		internal static void LoadNow (string name)
		{
			if (Array.IndexOf (BuildList, name) < 0) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var g in objects.ToList ()) if (g && g.transform.parent == null && !g.keep) Destroy (g);
			loads.Clear ();
			activeScene = name;
			Build (() => { SceneBuilder (name); return 0; });
		}

		// ---------------- input and application

		/// <summary>Moves the pointer; held is mouse button 0.</summary>
		public static void Mouse (float x, float y, bool held)
		{
			mouse = new Vector3 (x, y, 0);
			if (held && !mouseHeld) mouseDown = true;
			if (!held && mouseHeld) mouseUp = true;
			mouseHeld = held;
		}
		public static void Key (KeyCode key) { keys.Add (key); }
		public static void Pause (bool paused) { Broadcast ("OnApplicationPause", paused); }
		public static void Quit ()
		{
			Broadcast ("OnApplicationQuit");
			PlayerPrefs.Save ();
		}
		static void Broadcast (string method, params object[] args)
		{
			foreach (var b in objects.ToList ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ()) {
				if (b.isActiveAndEnabled) Invoke (b, method, args);
			}
		}

		// ---------------- Instantiate

		internal static Object Clone (Object original, Transform parent, Vector3? position, Quaternion? rotation = null)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			var copy = Build (() => {
				var g = copyTree (source, map);
				foreach (var pair in map) {
					if (pair.Key is Component && !(pair.Key is Transform)) copyFields (pair.Key, pair.Value, map);
				}
				g.name = source.name + "(Clone)";
				if (parent != null) g.transform.attachTo (parent);
				if (position != null) g.transform.position = position.Value;
				if (rotation != null) g.transform.rotation = rotation.Value;
				return g;
			});
			return original is GameObject ? copy : map[original];
		}
		static GameObject copyTree (GameObject source, Dictionary<Object, Object> map)
		{
			var g = new GameObject (source.name) { tag = source.tag };
			g.active = source.activeSelf;
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.components) {
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance (c.GetType (), true);
				g.attach (cc);
				if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
				map[c] = cc;
			}
			foreach (Transform child in source.transform) copyTree (child.gameObject, map).transform.attachTo (g.transform);
			return g;
		}
		/// <summary>Copies what Unity serializes (public or [SerializeField] fields), pointing references into the original at the copies.</summary>
		static void copyFields (Object source, Object target, Dictionary<Object, Object> map)
		{
			for (var t = source.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType) {
				foreach (var f in t.GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (f.IsInitOnly || f.IsDefined (typeof (NonSerializedAttribute), false) || (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null)) continue;
					f.SetValue (target, remap (f.GetValue (source), map));
				}
			}
		}
		static object remap (object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, m;
			if (!ReferenceEquals (o, null)) return map.TryGetValue (o, out m) ? m : o;
			var array = v as Array;
			if (array != null) {
				var copy = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue (remap (array.GetValue (i), map), i);
				return copy;
			}
			var list = v as IList;
			if (list != null && v.GetType ().IsGenericType) {
				var copy = (IList)Activator.CreateInstance (v.GetType ());
				foreach (var x in list) copy.Add (remap (x, map));
				return copy;
			}
			var e = v as UnityEvent;
			if (e != null) return e.copy (x => (Object)remap (x, map));
			// Other values are assigned by reference, so the original and the copy share them.
			// This includes instances of [Serializable] classes and dictionaries. Unity's
			// Instantiate gives the copy its own instances of serializable classes and does not
			// copy dictionaries at all.
			return v;
		}
	}
}
