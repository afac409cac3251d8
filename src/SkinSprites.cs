/*
 * Holds an inspector-assigned list of skin sprites, with no behavior.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinSprites : MonoBehaviour {

	[SerializeField]
	List<Sprite> SlashDotsSkins;
}
