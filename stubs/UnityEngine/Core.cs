// Stand-in for the Unity engine (UnityEngine.dll): objects, components and their lifecycle, driven by
// Engine (the host's side: scenes, prefabs, frames, input). No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object other ? this == other : (o == null && !this); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		public override string ToString () { return name; }

		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original, null, null); }
		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T)Engine.Clone (original, parent, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone (original, null, position, rotation);
		}
		public static void Destroy (Object o) { Engine.Destroy (o); }
		/// <summary>
		/// Unlike Unity, which keeps only root objects and warns when given a child, this stub
		/// marks the root of the given object's hierarchy as kept.
		/// </summary>
		public static void DontDestroyOnLoad (Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g) g.transform.root.gameObject.keep = true;
		}
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g && g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().Where (c => c).ToArray ();
		}
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static Object FindObjectOfType (Type type)
		{
			foreach (var g in Engine.objects.ToList ()) {
				if (!g || !g.activeInHierarchy) continue;
				foreach (var c in g.components) {
					if (type.IsInstanceOfType (c)) return c;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool keep, registered;
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			// Every GameObject gets a RectTransform here, while in Unity a new GameObject has a
			// plain Transform.
			transform = new RectTransform ();
			attach (transform);
			Engine.Register (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.Activate (this);
			else if (was && !activeInHierarchy) Engine.Deactivate (this);
		}

		internal void attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			attach (c);
			if (Engine.IsLive (this)) Engine.Wake (c);
			return c;
		}
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type)
		{
			foreach (var c in components) {
				if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			}
			return null;
		}
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			var list = new List<T> ();
			foreach (var t in transform.all ()) {
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange (t.gameObject.components.OfType<T> ());
			}
			return list.ToArray ();
		}

		/// <summary>Finds an active object by name, or by a path such as "Canvas/Hand".</summary>
		public static GameObject Find (string path)
		{
			var parts = path.Trim ('/').Split ('/');
			foreach (var g in Engine.objects.ToList ()) {
				if (!g || g.name != parts[0] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				for (int i = 1; t != null && i < parts.Length; i++) t = t.Find (parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>Calls the method of that name, public or not, on every component that has one.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			// An object where no component has the method is silently skipped here, whereas
			// Unity's default SendMessage logs a no-receiver error.
			foreach (var c in components.ToList ()) {
				var m = Engine.FindMethod (c.GetType (), methodName);
				if (m != null) Engine.Call (c, m, m.GetParameters ().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool enabledCalled;
		public bool enabled
		{
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Engine.Enable (this);
				else Engine.Disable (this);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			Engine.Step (c);
			return c;
		}
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent (value); } }
		public void SetParent (Transform p)
		{
			var world = position;
			if (_parent != null) _parent.children.Remove (this);
			_parent = p;
			if (p != null) p.children.Add (this);
			position = world;
		}
		internal void attachTo (Transform p)
		{
			_parent = p;
			p.children.Add (this);
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		/// <summary>Positions add up along the parents; rotation and scale stay local.</summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		/// <summary>
		/// Rotation is only the local one in this stub, whereas Unity combines it with the parents'
		/// rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public int GetSiblingIndex () { return _parent == null ? 0 : _parent.children.IndexOf (this); }
		/// <summary>
		/// Matches only a direct child's name; Unity's Transform.Find also accepts a path such as
		/// "a/b".
		/// </summary>
		public Transform Find (string n) { return children.FirstOrDefault (c => c.gameObject.name == n); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
		internal IEnumerable<Transform> all ()
		{
			yield return this;
			foreach (var c in children.ToList ()) foreach (var d in c.all ()) yield return d;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// Here anchoredPosition is just the local x and y; in Unity it is the pivot's offset
			// from the anchors.
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject, new() { return new T (); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float until = -1, untilReal = -1;
		internal bool endOfFrame;
	}
	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;
		public WaitForSecondsRealtime (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal string scene;
		public bool allowSceneActivation = true;
	}

	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
