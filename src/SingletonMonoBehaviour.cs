using UnityEngine;

/// <summary>
/// Instance is the cached one, else the active T found in the scenes, else null.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof (T));
			}
			return instance;
		}
	}
}
