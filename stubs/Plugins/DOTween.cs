// Stand-in for DOTween (DG.Tweening): tweens advanced by the engine's frames from a hidden runner object,
// on scaled time unless SetUpdate(true); a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutQuad, Linear, InQuad }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast }
	public delegate void TweenCallback ();
	public delegate T DOGetter<T> ();
	public delegate void DOSetter<T> (T value);

	public class Tween
	{
		internal UnityEngine.Object target;
		internal bool hasTarget, unscaled, killed;
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal TweenCallback onComplete;
		internal Action<float> apply;

		internal Tween (UnityEngine.Object target, float duration, Action<float> apply)
		{
			this.target = target;
			hasTarget = target != null;
			this.duration = duration;
			this.apply = apply;
			TweenRunner.Add (this);
		}
		public void Kill () { killed = true; }

		/// <summary>Advances by dt; true once finished.</summary>
		internal bool advance (float dt)
		{
			elapsed += dt;
			float total = duration * loops;
			bool done = elapsed >= total;
			float t = duration <= 0 ? 1 : (done ? total : elapsed) / duration;
			int loop = Math.Min ((int)t, loops - 1);
			t -= loop;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			apply (ease == Ease.Linear ? t : ease == Ease.InQuad ? t * t : 1 - (1 - t) * (1 - t));
			return done;
		}

		internal static Tween Move<T> (UnityEngine.Object target, DOGetter<T> get, DOSetter<T> set, T end, Func<T, T, float, T> lerp, float duration)
		{
			bool started = false;
			T from = default (T);
			return new Tween (target, duration, t => {
				if (!started) {
					from = get ();
					started = true;
				}
				set (lerp (from, end, t));
			});
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T> (this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetUpdate<T> (this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		/// <summary>
		/// Here a loop count of -1 makes the total time negative, so the tween ends on its first
		/// frame; DOTween treats -1 as looping forever.
		/// </summary>
		public static T SetLoops<T> (this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Vector3 lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Tween DOMove (this Transform target, Vector3 end, float duration)
		{
			return Tween.Move (target, () => target.position, v => target.position = v, end, lerp, duration);
		}
		/// <summary>
		/// Lerps the Euler angles component by component, so 350 to 10 degrees turns the long way
		/// round; DOTween's RotateMode.Fast takes the shortest route.
		/// </summary>
		public static Tween DORotate (this Transform target, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Tween.Move (target, () => target.eulerAngles, v => target.eulerAngles = v, end, lerp, duration);
		}
		public static Tween DOScale (this Transform target, Vector3 end, float duration)
		{
			return Tween.Move (target, () => target.localScale, v => target.localScale = v, end, lerp, duration);
		}
		public static Tween DOLocalMoveX (this Transform target, float end, float duration)
		{
			return Tween.Move (target, () => target.localPosition.x, x => target.localPosition = new Vector3 (x, target.localPosition.y, target.localPosition.z), end, (a, b, t) => a + (b - a) * t, duration);
		}
	}

	public static class DOTween
	{
		public static Tween To (DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Tween.Move (null, getter, setter, endValue, (a, b, t) => a + (b - a) * t, duration);
		}
	}

	/// <summary>The hidden object whose Update runs the tweens.</summary>
	class TweenRunner : MonoBehaviour
	{
		static TweenRunner instance;
		static List<Tween> tweens = new List<Tween> ();

		internal static void Add (Tween t)
		{
			if (!instance) {
				tweens.Clear ();
				var g = new GameObject ("[DOTween]");
				instance = g.AddComponent<TweenRunner> ();
				DontDestroyOnLoad (g);
			}
			tweens.Add (t);
		}

		void Update ()
		{
			foreach (var t in tweens.ToList ()) {
				if (t.killed || (t.hasTarget && !t.target)) {
					tweens.Remove (t);
				} else if (t.advance (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) {
					tweens.Remove (t);
					if (t.onComplete != null) t.onComplete ();
				}
			}
		}
	}
}
