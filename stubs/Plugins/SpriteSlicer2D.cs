// Stand-in for the SpriteSlicer2D asset: cuts nothing while the stage's SpriteSlicer2DDemoManager has cutting
// off; else splits every active rod (a box collider with a Rigidbody2D) that the segment crosses from side to
// side into two fragments at the cut, one SpriteSlicer2DSliceInfo per rod.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SpriteSlicer2D
{
	public static void SliceAllSprites (Vector3 worldStart, Vector3 worldEnd, bool destroySource, ref List<SpriteSlicer2DSliceInfo> slicedInfo)
	{
		if (SpriteSlicer2DDemoManager.Instance && !SpriteSlicer2DDemoManager.Instance.isCutEnable) return;
		foreach (var box in UnityEngine.Object.FindObjectsOfType<BoxCollider2D> ()) {
			var rod = box.gameObject;
			if (!box.enabled || !rod.GetComponent<Rigidbody2D> ()) continue;
			var info = slice (rod, box, worldStart, worldEnd);
			if (info == null) continue;
			slicedInfo.Add (info);
			if (destroySource) UnityEngine.Object.Destroy (rod);
		}
	}

	/// <summary>Works in the rod's frame (centred, unrotated, its long side on x); null when the cut doesn't go through.</summary>
	static SpriteSlicer2DSliceInfo slice (GameObject rod, BoxCollider2D box, Vector3 worldStart, Vector3 worldEnd)
	{
		var t = rod.transform;
		float angle = t.eulerAngles.z / Mathf.Rad2Deg;
		Func<Vector2, Vector2> toLocal = p => rotate (p - (Vector2)t.position, -angle);
		Func<Vector2, Vector2> toWorld = p => rotate (p, angle) + (Vector2)t.position;
		Vector2 a = toLocal (worldStart), b = toLocal (worldEnd);
		Vector2 half = new Vector2 (box.size.x * t.localScale.x, box.size.y * t.localScale.y) / 2;
		bool alongX = half.x >= half.y;
		// Clip the segment to the box (Liang-Barsky); both ends must lie outside it.
		float t0 = 0, t1 = 1;
		Vector2 d = b - a;
		float[] p = { -d.x, d.x, -d.y, d.y };
		float[] q = { a.x + half.x, half.x - a.x, a.y + half.y, half.y - a.y };
		for (int i = 0; i < 4; i++) {
			if (p[i] == 0) {
				if (q[i] <= 0) return null;
				continue;
			}
			float r = q[i] / p[i];
			if (p[i] < 0) t0 = Math.Max (t0, r);
			else t1 = Math.Min (t1, r);
		}
		if (t0 >= t1 || t0 <= 0 || t1 >= 1) return null;
		Vector2 enter = a + d * t0, exit = a + d * t1;
		float cut = alongX ? (enter.x + exit.x) / 2 : (enter.y + exit.y) / 2;
		float min = alongX ? -half.x : -half.y, max = -min;
		var info = new SpriteSlicer2DSliceInfo {
			SlicedObject = rod,
			SliceEnterWorldPosition = toWorld (enter),
			SliceExitWorldPosition = toWorld (exit)
		};
		foreach (var piece in new[] { new Vector2 (min, cut), new Vector2 (cut, max) }) {
			float length = piece.y - piece.x, middle = (piece.x + piece.y) / 2;
			var g = new GameObject (rod.name + "_" + info.ChildObjects.Count);
			g.transform.position = toWorld (alongX ? new Vector2 (middle, 0) : new Vector2 (0, middle));
			g.transform.eulerAngles = t.eulerAngles;
			g.AddComponent<BoxCollider2D> ().size = alongX ? new Vector2 (length, half.y * 2) : new Vector2 (half.x * 2, length);
			g.AddComponent<Rigidbody2D> ().isKinematic = rod.GetComponent<Rigidbody2D> ().isKinematic;
			var sr = rod.GetComponent<SpriteRenderer> ();
			if (sr) g.AddComponent<SpriteRenderer> ().sprite = sr.sprite;
			info.ChildObjects.Add (g);
		}
		return info;
	}

	static Vector2 rotate (Vector2 v, float rad)
	{
		float c = (float)Math.Cos (rad), s = (float)Math.Sin (rad);
		return new Vector2 (v.x * c - v.y * s, v.x * s + v.y * c);
	}
}
