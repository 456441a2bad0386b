using UnityEngine;

/// <summary>
/// Hands the billing plug-in's purchase results to the coin shop that asked (Global.shopObj): a paid purchase adds its
/// coins (Global.deal) and thanks the player; an unpaid one clears the shop's waiting overlay so it can be asked again.
/// </summary>
public class AndroidPurchasesListener : MonoBehaviour {
	void OnEnable () {
		AndroidPurchases.purchaseSucceededEvent += purchaseSucceeded;
		AndroidPurchases.purchaseFailedEvent += purchaseFailed;
	}
	void OnDisable () {
		AndroidPurchases.purchaseSucceededEvent -= purchaseSucceeded;
		AndroidPurchases.purchaseFailedEvent -= purchaseFailed;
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
}
