// Stand-in for the Android billing and iOS StoreKit plug-ins: a purchase or restore is logged and answered a frame later, unpaid/failed unless a test asks otherwise.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public static class AndroidPurchases
{
	/// <summary>Raised with the product id when a purchase is paid.</summary>
	public static event Action<string> purchaseSucceededEvent;
	/// <summary>Raised with an error message when a purchase is not paid.</summary>
	public static event Action<string> purchaseFailedEvent;
	/// <summary>Test only: when set, purchases answer paid.</summary>
	public static bool answerPaidForTest;

	public static void PurchaseItem(string productId)
	{
		Engine.Log("AndroidPurchases: PurchaseItem " + productId);
		bool paid = answerPaidForTest;
		StoreReply.Later(() =>
		{
			if (paid) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId); }
			else if (purchaseFailedEvent != null) purchaseFailedEvent("purchase of " + productId + " was not paid");
		});
	}
}

public static class StoreKitBinding
{
	/// <summary>Raised with the product id of each restored purchase.</summary>
	public static event Action<string> purchaseSuccessfulEvent;
	/// <summary>Raised after the restored purchases, when there were any.</summary>
	public static event Action restoreTransactionsFinishedEvent;
	/// <summary>Raised with an error message when nothing is restored.</summary>
	public static event Action<string> restoreTransactionsFailedEvent;
	/// <summary>Test only: product ids that a restore gives back.</summary>
	public static readonly List<string> restoreForTest = new List<string>();

	public static void restoreCompletedTransactions()
	{
		Engine.Log("StoreKit: restoreCompletedTransactions");
		string[] ids = restoreForTest.ToArray();
		StoreReply.Later(() =>
		{
			if (ids.Length == 0) { if (restoreTransactionsFailedEvent != null) restoreTransactionsFailedEvent("no purchases to restore"); return; }
			foreach (string id in ids) if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(id);
			if (restoreTransactionsFinishedEvent != null) restoreTransactionsFinishedEvent();
		});
	}
}

/// <summary>Runs store answers on a later frame, as a store's callbacks arrive.</summary>
internal class StoreReply : MonoBehaviour
{
	static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
	static StoreReply host;

	public static void Later(Action answer)
	{
		pending.Add(new KeyValuePair<int, Action>(Engine.Frame, answer));
		if (host == null)
		{
			GameObject go = new GameObject("StoreReply");
			DontDestroyOnLoad(go);
			host = go.AddComponent<StoreReply>();
		}
	}

	void Update()
	{
		List<KeyValuePair<int, Action>> due = pending.FindAll(p => p.Key < Engine.Frame);
		pending.RemoveAll(p => p.Key < Engine.Frame);
		if (pending.Count == 0) { host = null; Destroy(gameObject); }
		foreach (KeyValuePair<int, Action> p in due) p.Value();
	}
}
