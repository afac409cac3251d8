using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
	/// <summary>
	/// ストアにつなぐ。つながらなければ通信エラーを出す
	/// </summary>
	public class Purchaser : SingletonMonoBehaviour<Purchaser>, IStoreListener {

		IStoreController storeController;

		public void StoreSetup () {
			if (storeController != null) {
				return;
			}
			UnityPurchasing.Initialize (this);
		}

		public void OnInitialized (IStoreController controller) {
			print ("ストアにつながった");
			storeController = controller;
		}

		public void OnInitializeFailed (string error) {
			print ("ストアにつながらない: " + error);
			HintManager.Instance.NetworkError ();
		}
	}
}
