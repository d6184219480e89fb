/*
 * Builds one limited-shop entry: a countdown timer, a coin buy button enabled by the item's canBuy
 * flag, a confirmation popup, and the purchase request. A successful purchase updates the player's
 * status and the manager's coin count.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using Donuts.Sound;
using Donuts.Network;
using Donuts.Common;

public class LimitedShopMenuNode : GachaLikeMenuNodeBase
{
	[SerializeField]
	LimitedShopTimer timer;

	Button buyButton;

	protected override void createButtons(TaskQueue task, GachaLikeItem dataBase)
	{
		var data = (ShopLimitedItem)dataBase;

		Type = PaymentType.Coin;
		timer.SetTime( data.salesTimeLimit );
		buyButton = createButton("ltdshop_buy_item.png", Type, data.price,
			delegate()
			{
				showConfirmPopup(data);
			});

		buyButton.interactable = data.canBuy;
	}

	void showConfirmPopup(ShopLimitedItem data)
	{
		// Checked again here so that an item that cannot be bought never opens the confirmation
		// popup.
		if(!data.canBuy)
		{
			return;
		}

		BasePopUp<SimplePopup>.CreateInstance(delegate(SimplePopup popup)
		{
			popup.AddTitle();
			popup.AddTopInformation(data.name + "\nを購入しますか？\n" + MessageManager.GetMessage(MessageID.GachaCostCoin, data.price)); 

			var before = manager.ResourceNum[PaymentType.Coin];
			// Shows the coin balance before and after the purchase; for example, 500 coins with a
			// price of 300 shows 200 after.
			popup.AddBeforeAfterArea(PopupPartBeforeAfter.Type.Coin, before, before - data.price );

			popup.AddBottomInformation("購入したアイテムはプレゼント箱に入ります。\nプレゼント箱の上限を超えた場合は\n一時プレゼント箱に入り24時間保持されます。", TextAnchor.MiddleLeft);
			popup.AddButton(CanvasButton.Type.Yes,delegate
			{
				buy(data);
			},CanvasButton.Type.No, null );
		}, PopUpAlphaType.Light);
	}

	void buy(ShopLimitedItem data)
	{
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResShopLimitedResult>(
			new StringParam<long>("saleItemId"            , data.shopItemId )
		);

		request.OnSuccess += (res) =>
		{
			Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);
			// On success the button is disabled and banner taps are cleared. The manager's coin
			// count is then set from the server's returned status before Activate(this) is called.
			buyButton.interactable = false;

			BannerTapped = null;
			manager.ResourceNum[PaymentType.Coin] = res.userStatus.coin;
			manager.Activate(this);

			SimplePopup.OkMessageWindow( "購入が完了しました。\nアイテムはプレゼント箱に届いています。" );
		};

		StartCoroutine(request.Connect());
	}
}
