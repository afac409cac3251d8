// Stand-in for Unity's UI (UnityEngine.UI), its events and the EventSystems handler interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	/// <summary>Runtime listeners, and persistent calls (target, method, argument) as a scene binds them; Instantiate points those at the copies.</summary>
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();
		List<Tuple<Object, string, object>> calls = new List<Tuple<Object, string, object>> ();

		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void AddPersistentListener (Object target, string method, object argument = null) { calls.Add (Tuple.Create (target, method, argument)); }
		public void Invoke ()
		{
			foreach (var c in calls.ToList ()) {
				if (!c.Item1) continue;
				var m = c.Item1.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public)
					.First (x => x.Name == c.Item2 && x.GetParameters ().Length == (c.Item3 == null ? 0 : 1) && (c.Item3 == null || x.GetParameters ()[0].ParameterType.IsInstanceOfType (c.Item3)));
				Engine.Call (c.Item1, m, c.Item3 == null ? null : new[] { c.Item3 });
			}
			foreach (var l in listeners.ToList ()) {
				try { l (); } catch (Exception e) { Engine.Report (e); }
			}
		}
		internal UnityEvent copy (Func<Object, Object> remap)
		{
			var e = new UnityEvent ();
			e.listeners.AddRange (listeners);
			e.calls.AddRange (calls.Select (c => Tuple.Create (remap (c.Item1), c.Item2, c.Item3 is Object ? remap ((Object)c.Item3) : c.Item3)));
			return e;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta;
		public Vector2 position;
	}
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter (PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit (PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag (PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake () { }
		protected virtual void Start () { }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}
	public class Image : Graphic
	{
		public Sprite sprite;
	}
	public class Text : Graphic
	{
		public string text = string.Empty;
	}
	public class Button : UIBehaviour
	{
		/// <summary>
		/// Nothing here raises onClick from pointer input, whereas Unity's Button raises it on a
		/// click.
		/// </summary>
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize, spacing;
	}
	/// <summary>Drags move the content along the allowed axes; there is no inertia to stop.</summary>
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public void StopMovement () { }
		public virtual void OnInitializePotentialDrag (PointerEventData eventData) { }
		public virtual void OnBeginDrag (PointerEventData eventData) { }
		public virtual void OnDrag (PointerEventData eventData)
		{
			// This adds the raw pointer delta with no bounds. Unity's ScrollRect also keeps the
			// content within the viewport according to its movement type.
			content.anchoredPosition += new Vector2 (horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0);
		}
		public virtual void OnEndDrag (PointerEventData eventData) { }
	}
}
