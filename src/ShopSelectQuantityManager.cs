/*
 * Opens the quantity-selection screen for one shop item. It shows the coin balance, adds a
 * coin-purchase button, and lists every ShopItemDetailMaster entry whose ShopItemId matches the id
 * from the load parameter.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using System.Linq;
using Donuts.Common;
using Donuts.Network;

public class ShopSelectQuantityManager : SubSceneBase
{
	public StatusBar StaBar;
	[SerializeField]
	ShopListManager shopListManager;
	[SerializeField]
	Canvas subSceneCanvas;
	[SerializeField]
	ButtonGroupManager buttonGroupManager;
	protected override Title title
	{
		get { return Title.ShopSelectQuantity; }
	}

	long shopItemId;
	void Start()
	{
		var param = SceneManager.Instance.LoadParameter as ShopSelectQuantityLoadParameter;
		// Without a ShopSelectQuantityLoadParameter, nothing is initialized and startTask is never
		// called.
		if ( param != null )
		{
			shopItemId = param.ShopItemId;
			initialize();
		}
	}

	void initialize()
	{
		StaBar.AddItem(StatusItem.Type.PossesedCoin, SingletonBase<Player>.Instance.UserStatus.coin);
	
		buttonGroupManager.AddButtonGroup(initTask,
			delegate(CommandButton button)
			{
				button.ChangeType(Title.CoinPurchaseColor, CommandButton.Type.BuyCoin);
				button.ButtonTapped += () => SceneManager.Instance.LoadSubScene(SubScene.CoinPurchase);
			}
		);
	
		initTask.Enqueue(() =>
		{
			var selectQuantityDetailList = MasterBase<ShopItemDetailMaster>.FindAll(m => m.ShopItemId == shopItemId);

			// Next is called only from the list's completion callback, so later queued steps wait
			// for the list build.
			shopListManager.MakeListForSelectQuantity(
				selectQuantityDetailList.Select( x => new ShopListData(x) ).ToList(),
				()=> initTask.Next()
			);
		});

		startTask();
	}
}
