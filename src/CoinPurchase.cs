/*
 * Shows the list of coins for sale and runs an in-app coin purchase as a chain of PurchaseManager
 * events. Start fetches the sale list, builds the list rows and the status bar, and only then
 * calls startTask. StartPurchase locks input and stores productId. The handlers registered in
 * OnEnable then move from the payment check to the product lookup to the purchase itself. On
 * success the receipt goes to PurchaseCheckManager, and the product is consumed after that.
 * productId and data are shared across these handlers, so StartPurchase relies on Start's request
 * having already succeeded.
 */
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using Donuts.UI;
using NetworkModel;
using UnityEngine;

/// <summary>
/// ListManager で使われる個々のデータ
/// </summary>
public class CoinPurchaseListData : IListData
{
	public SaleCoin SaleCoin;

	/// <summary>
	/// Wraps one sale entry for the list; IsSelected and IsPickuped start false for every new row.
	/// </summary>
	public CoinPurchaseListData(SaleCoin item)
	{
		IsSelected = false;
		IsPickuped = false;
		SaleCoin = item;
	}

	public bool IsSelected { get; set; }
	public bool IsPickuped { get; set; }
}

/// <summary>
/// セブンスコイン購入一覧
/// ListManager
/// </summary>
public class CoinPurchaseListManager : ListManagerBase<CoinPurchaseListData, CoinPurchaseScrollList> { }

public class CoinPurchaseManager : SubSceneBase
{
	[SerializeField]
	private CoinPurchaseListManager coinPurchaseListManager;

	[SerializeField]
	private Canvas subSceneCanvas;

	/// <summary>
	/// Created asynchronously in Start; the methods that update the coin display assume it has
	/// already been assigned.
	/// </summary>
	private StatusBar staBar;

	/// <summary>
	/// Sale list from the scene request; purchaseSupported and purchaseSuccessfulEvent look
	/// products up in it by productId.
	/// </summary>
	private Res7thCoinMain data;

	/// <summary>
	/// Set by StartPurchase and read by the later event handlers, so only one purchase can be
	/// tracked at a time.
	/// </summary>
	private string productId;

	protected override Title title { get { return Title.CoinPurchase; } }

	private void Start()
	{
		var request = makeSceneRequest<Res7thCoinMain>();
		// The status bar is created through initTask and starts by showing the coin count held in
		// Player.Instance.UserStatus.
		StatusBar.CreateInstance(initTask,
			(s) => {
				staBar = s;
				staBar.transform.SetParent(subSceneCanvas.transform, false);
				staBar.AddItem(StatusItem.Type.PossesedCoin, Player.Instance.UserStatus.coin, 0);
			}
		);
		request.OnSuccess += (res) => {
			data = res;

			// コインデータ表示
			var dataList = data.saleCoinList.Select(x => new CoinPurchaseListData(x)).ToList();

			// startTask runs only after the list has been built from the response, so the scene
			// starts with its rows filled in.
			coinPurchaseListManager.MakeList(dataList, () => {
				startTask();
			});
		};
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// 課金を開始します
	/// </summary>
	public void StartPurchase(string pid)
	{
		// 未処理の領収書がある場合は処理する
		if (PurchaseCheckManager.Instance.HasReceipt())
		{
			// A pending receipt is resolved first and this purchase request is dropped; the coin
			// count is then refreshed through updateCoinNum.
			PurchaseCheckManager.Instance.CheckTransacation(InputBlocker.Instance.Release, updateCoinNum);
			return;
		}

		// Input stays blocked until one of the result handlers calls unLockWindow.
		lockWindow();
		productId = pid;
		// The answer arrives through PurchaseSupported or PurchaseNotSupported, which are wired up
		// in OnEnable.
		PurchaseManager.Instance.CanMakePayments();
	}

	void purchaseSuccessfulEvent(string receipt, string signature)
	{
		unLockWindow();
		// The product is consumed only inside this callback, after the receipt check completes.
		PurchaseCheckManager.Instance.CheckReceipt(receipt, signature, () =>
		{
			// サーバー側で課金処理完了後に消費処理を行います
			PurchaseManager.Instance.ConsumeProduct(productId);

			staBar.ChangeValue(StatusItem.Type.PossesedCoin, Player.Instance.UserStatus.coin);

			BasePopUp<SimplePopup>.CreateInstance(
				popup =>
				{
					var after = Player.Instance.UserStatus.coin;
					// before is after minus the bought amount, so the popup always reports
					// saleCoinNum. For example, after 150 with saleCoinNum 50 gives before 100,
					// and the text shows 50.
					var before = after - data.saleCoinList.First(x => x.productId == productId).saleCoinNum;
					popup.AddTopInformation((after - before) + "セブンスコインを購入しました。");
					popup.AddBeforeAfterArea(PopupPartBeforeAfter.Type.Coin, before, after);
					popup.AddButton(CanvasButton.Type.OK);
				}
				, PopUpAlphaType.Light
			);
		});

		// 決済イベント送信
		var price = data.saleCoinList.First(x => x.productId == productId).price;
		// The tracking event is sent right after the receipt check starts, without waiting for its
		// result, using the list price and a quantity of 1.
		EventTracker.Purchase(productId, 1, "JPY", price);
	}

	void purchaseFailed()
	{
		unLockWindow();
		SimplePopup.OkMessageWindow("購入処理に失敗しました。時間をおいて、\n通信状態の良い場所で再接続してください。", null);
	}

	void purchaseCancelled()
	{
		unLockWindow();
		SimplePopup.OkMessageWindow("購入がキャンセルされました。", null);
	}

	/// <summary>
	/// Requests details for every product in the sale list, not just the chosen one.
	/// </summary>
	void purchaseSupported()
	{
		// 商品ラインアップ確認
		string[] productIds = data.saleCoinList.Select(x => x.productId).ToArray();
		PurchaseManager.Instance.GetProductList(productIds);
	}

	void purchaseNotSupported()
	{
		var message = "現在購入することはできません\n時間をおいて、通信状態の良い場所で再接続してください";
		SimplePopup.OkMessageWindow(message, null);
		unLockWindow();
	}

	void hasUnconsumedProduct(string receipt, string signature, string productId, System.Action reload)
	{
		PurchaseCheckManager.Instance.HasUnconsumedProduct(receipt, signature, productId, updateCoinNum);
	}

	/// <summary>
	/// The returned list is not inspected; the purchase starts for the stored productId with
	/// quantity 1.
	/// </summary>
	void getProductListSucceeded(List<string> productIds)
	{
		PurchaseManager.Instance.StartPurchase(productId, 1);
	}

	void getProductListFailed()
	{
		unLockWindow();
		SimplePopup.OkMessageWindow("エラーが発生しました\nお手数ですが再度お試しください", null);
	}

	/// <summary>
	/// Subscriptions last only while this component is enabled. OnDisable removes the same eight
	/// handlers, so events raised after disabling do not reach this scene.
	/// </summary>
	void OnEnable()
	{
		PurchaseManager purchaseManager = PurchaseManager.Instance;
		purchaseManager.PurchaseSupported += purchaseSupported;
		purchaseManager.PurchaseNotSupported += purchaseNotSupported;
		purchaseManager.GetProductListSucceeded += getProductListSucceeded;
		purchaseManager.GetProductListFailed += getProductListFailed;
		purchaseManager.PurchaseFailed += purchaseFailed;
		purchaseManager.PurchaseCancelled += purchaseCancelled;
		purchaseManager.PurchaseSucceeded += purchaseSuccessfulEvent;
		purchaseManager.HasUnconsumedProduct += hasUnconsumedProduct;
	}

	void OnDisable()
	{
		PurchaseManager purchaseManager = PurchaseManager.Instance;
		purchaseManager.PurchaseSupported -= purchaseSupported;
		purchaseManager.PurchaseNotSupported -= purchaseNotSupported;
		purchaseManager.GetProductListSucceeded -= getProductListSucceeded;
		purchaseManager.GetProductListFailed -= getProductListFailed;
		purchaseManager.PurchaseFailed -= purchaseFailed;
		purchaseManager.PurchaseCancelled -= purchaseCancelled;
		purchaseManager.PurchaseSucceeded -= purchaseSuccessfulEvent;
		purchaseManager.HasUnconsumedProduct -= hasUnconsumedProduct;
	}

	void lockWindow()
	{
		ConnectingManager.Instance.Activate();
		InputBlocker.Instance.Block();
	}

	/// <summary>
	/// Undoes lockWindow; each failure and cancel handler and the success handler call it.
	/// </summary>
	void unLockWindow()
	{
		ConnectingManager.Instance.Deactivate();
		InputBlocker.Instance.ForceRelease();
	}

	/// <summary>
	/// Refetches the coin main data only to copy the fresh userStatus into Player and redraw the
	/// coin count.
	/// </summary>
	void updateCoinNum()
	{
		var request = ApiClient.Instance.MakeRequest<NetworkModel.Res7thCoinMain>();
		request.OnSuccess += (res) =>
		{
			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			staBar.ChangeValue(StatusItem.Type.PossesedCoin, Player.Instance.UserStatus.coin);
		};
		StartCoroutine(request.Connect());
	}
}
