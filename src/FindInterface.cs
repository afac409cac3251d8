using System;
using UnityEngine;
using UnityEngine.EventSystems;

public static class FindInterface {

	/// <summary>
	/// 一番近い親の T にだけ action を呼ぶ
	/// </summary>
	public static void DoParentEventSystemHandler<T> (Transform self, Action<T> action) where T : IEventSystemHandler {
		for (Transform parent = self.parent; parent != null; parent = parent.parent) {
			T handler = parent.GetComponent<T> ();
			if (handler != null) {
				action (handler);
				return;
			}
		}
	}
}
