// Stand-in for the Facebook SDK (Facebook.Unity.FB): initialises at once, calls back and logs the activation.
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isUnityShown);

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete ();
		}
		public static void ActivateApp () { Debug.Log ("[Facebook] app activated"); }
	}
}
