// Stand-in for the store billing plugin (PurchaseManager): answers unpaid. Payments are supported, the product list is
// the one asked for, every purchase fails; only a test's ApproveNextPurchase makes the next one succeed. Answers come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseManager
{
	static readonly PurchaseManager instance = new PurchaseManager();

	public static PurchaseManager Instance { get { return instance; } }

	public event Action PurchaseSupported;
	public event Action<List<string>> GetProductListSucceeded;
	public event Action<string, string> PurchaseSucceeded;
	public event Action PurchaseFailed;
#pragma warning disable 67
	// Never raised: payments are always supported, the list always answers, nothing is cancelled or left unconsumed.
	public event Action PurchaseNotSupported;
	public event Action GetProductListFailed;
	public event Action PurchaseCancelled;
	public event Action<string, string, string, Action> HasUnconsumedProduct;
#pragma warning restore 67

	readonly List<Action> pending = new List<Action>();
	string[] approval;

	// Products passed to ConsumeProduct, in order.
	public readonly List<string> ConsumedProducts = new List<string>();

	public void CanMakePayments()
	{
		post(() => raise(PurchaseSupported));
	}

	public void GetProductList(string[] productIds)
	{
		var list = new List<string>(productIds);
		post(() => { var h = GetProductListSucceeded; if (h != null) h(list); });
	}

	public void StartPurchase(string productId, int quantity)
	{
		var approved = approval;
		approval = null;
		if (approved == null) {
			post(() => raise(PurchaseFailed));
			return;
		}
		post(() => { var h = PurchaseSucceeded; if (h != null) h(approved[0], approved[1]); });
	}

	public void ConsumeProduct(string productId)
	{
		ConsumedProducts.Add(productId);
	}

	// Test hook: the next StartPurchase succeeds with this receipt and signature instead of failing.
	public void ApproveNextPurchase(string receipt, string signature)
	{
		approval = new[] { receipt, signature };
	}

	static void raise(Action handler)
	{
		if (handler != null) handler();
	}

	void post(Action answer)
	{
		lock (pending) {
			pending.Add(answer);
			EngineLoop.Frame -= flush;
			EngineLoop.Frame += flush;
		}
	}

	void flush()
	{
		Action[] answers;
		lock (pending) {
			EngineLoop.Frame -= flush;
			answers = pending.ToArray();
			pending.Clear();
		}
		foreach (var a in answers) a();
	}
}
