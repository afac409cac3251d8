// Stand-in for Unity IAP, only what Purchaser calls: the store answers at once, and owns nothing.
// StoreReachable, set only by tests, makes it answer as a store that can't be reached.
namespace UnityEngine.Purchasing
{
	public interface IStoreController { }
	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller);
		void OnInitializeFailed (string error);
	}
	public static class UnityPurchasing
	{
		public static bool StoreReachable = true;
		class Store : IStoreController { }
		public static void Initialize (IStoreListener listener)
		{
			if (StoreReachable) listener.OnInitialized (new Store ());
			else listener.OnInitializeFailed ("PurchasingUnavailable");
		}
	}
}
