using UnityEngine;

/// <summary>
/// Lives across scenes: the first one is kept, and a copy that a later scene brings destroys itself.
/// A subclass with its own Awake hides this one.
/// </summary>
public class SingletonMonoBehaviourWithDestroy<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour {

	protected virtual void Awake () {
		if (this != Instance) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	}
}
