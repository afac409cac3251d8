/*
 * Holds one slice result: the sliced object, the world points where the cut entered and left it,
 * and the objects it produced.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteSlicer2DSliceInfo
{
	public GameObject SlicedObject { get; set; }

	public Vector2 SliceEnterWorldPosition { get; set; }

	public Vector2 SliceExitWorldPosition { get; set; }

	private List<GameObject> m_ChildObjects = new List<GameObject>();
	public List<GameObject> ChildObjects
	{
		get { return m_ChildObjects; }
		set { m_ChildObjects = value; }
	}
}
