using UnityEngine;

/// <summary>
/// Hands the billing plug-in's purchase results, and StoreKit's restore results, to the coin shop that asked (Global.shopObj):
/// a paid or restored purchase adds its coins (Global.deal) and thanks the player; an unpaid purchase, a failed restore and
/// a finished one clear the shop's waiting overlay so it can be asked again.
/// </summary>
public class AndroidPurchasesListener : MonoBehaviour {
	void OnEnable () {
		AndroidPurchases.purchaseSucceededEvent += purchaseSucceeded;
		AndroidPurchases.purchaseFailedEvent += purchaseFailed;
		StoreKitBinding.purchaseSuccessfulEvent += purchaseSucceeded;
		StoreKitBinding.restoreTransactionsFailedEvent += purchaseFailed;
		StoreKitBinding.restoreTransactionsFinishedEvent += restoreFinished;
	}
	void OnDisable () {
		AndroidPurchases.purchaseSucceededEvent -= purchaseSucceeded;
		AndroidPurchases.purchaseFailedEvent -= purchaseFailed;
		StoreKitBinding.purchaseSuccessfulEvent -= purchaseSucceeded;
		StoreKitBinding.restoreTransactionsFailedEvent -= purchaseFailed;
		StoreKitBinding.restoreTransactionsFinishedEvent -= restoreFinished;
	}
	void purchaseSucceeded (string productId) {
		Global.deal(productId);
		if (Global.shopObj != null) {
			Global.shopObj.SendMessage("thankyou");
		}
	}
	void purchaseFailed (string error) {
		Debug.Log(error);
		if (Global.shopObj != null) {
			Global.shopObj.SendMessage("quxiao");
		}
	}
	void restoreFinished () {
		purchaseFailed("restore finished");
	}
}
