using System;
using UnityEngine;
using Donuts.Common;
using Donuts.Network;

/// <summary>
/// Verifies store receipts with the server (payment/result). A receipt is stored before it is sent
/// and cleared once the server has answered, so a check cut short by a lost connection is sent
/// again at the next login or purchase.
/// </summary>
public class PurchaseCheckManager : SingletonMonoBehaviour<PurchaseCheckManager>
{
	const string ReceiptKey = "PurchaseReceipt";
	const string SignatureKey = "PurchaseSignature";

	public bool HasReceipt()
	{
		return SaveManager.HasKey(ReceiptKey);
	}

	/// <summary>
	/// Sends the stored receipt, if any, then calls onUpdated on success; onFinish runs in every case.
	/// </summary>
	public void CheckTransacation(Action onFinish, Action onUpdated)
	{
		if(!HasReceipt())
		{
			if(onFinish != null) onFinish();
			return;
		}

		Action send = () => verify(SaveManager.GetString(ReceiptKey), SaveManager.GetString(SignatureKey), () =>
		{
			if(onUpdated != null) onUpdated();
			if(onFinish != null) onFinish();
		}, onFinish);

		// Before login the server's address is not known yet; the inspection check sets it.
		if(ApiClient.Instance.InspectionChecked) send();
		else ApiClient.Instance.InspectionCheck(send);
	}

	public void CheckReceipt(string receipt, string signature, Action onVerified)
	{
		verify(receipt, signature, onVerified, null);
	}

	public void HasUnconsumedProduct(string receipt, string signature, string productId, Action onDone)
	{
		verify(receipt, signature, () =>
		{
			PurchaseManager.Instance.ConsumeProduct(productId);
			if(onDone != null) onDone();
		}, null);
	}

	private void verify(string receipt, string signature, Action onVerified, Action onFailed)
	{
		SaveManager.SetString(ReceiptKey, receipt);
		SaveManager.SetString(SignatureKey, signature);
		SaveManager.Save();

		var request = ApiClient.Instance.MakeRequest<NetworkModel.ResVerifyReceiptResult>(
			new StringParam<string>("receipt", receipt, true),
			new StringParam<string>("signature", signature, true));
		request.OnSuccess += (res) =>
		{
			clearReceipt();
			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			if(onVerified != null) onVerified();
		};
		request.OnError += (error) =>
		{
			// A receipt the server has refused is dropped; one that did not reach it (no
			// connection, bad signature) is kept for the next check.
			if(error.errorCode >= 0) clearReceipt();
			if(onFailed != null) onFailed();
		};
		StartCoroutine(request.Connect());
	}

	private void clearReceipt()
	{
		SaveManager.DeleteKey(ReceiptKey);
		SaveManager.DeleteKey(SignatureKey);
		SaveManager.Save();
	}
}
