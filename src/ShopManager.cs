/*
 * Sets up the shop sub-scene: a status bar with coins and money, three tabs with loaded labels,
 * and a button group, then fills the tab lists from the shop request. The first tab comes from a
 * ShopLoadParameter if one was passed. Most steps are queued on initTask, and the list build ends
 * by calling startTask.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using Donuts.Common;
using Donuts.Network;

public class ShopManager : SubSceneBase
{
	protected override Title title
	{
		get { return Title.Shop; }
	}
	[SerializeField]
	ShopListManager shopListManager;
	[SerializeField]
	Canvas subSceneCanvas;
	[SerializeField]
	TabManager tabManager;
	[SerializeField]
	ButtonGroupManager buttonGroupManager;
	[SerializeField]
	Sprite limitedShopLabel;

	void Start()
	{
		var shopLoadParameter = SceneManager.Instance.LoadParameter as ShopLoadParameter;
		// Any other or missing load parameter falls back to the first tab.
		var firstTab = shopLoadParameter == null
			? TabLocation.First : shopLoadParameter.TabLocation;
		initialize(firstTab);
	}

	void initialize(TabLocation selectedTab)
	{
		StatusBar.CreateInstance(initTask, delegate(StatusBar statusBar) {
			statusBar.transform.SetParent(subSceneCanvas.transform, false);
			statusBar.AddItem(StatusItem.Type.PossesedCoin, SingletonBase<Player>.Instance.UserStatus.coin);
			statusBar.AddItem(StatusItem.Type.PossesedG,    SingletonBase<Player>.Instance.UserStatus.money);
		});

		tabManager.SetUp(initTask);
		// Runs after tab setup in the queue; calling initTask.Next() lets the following queued
		// steps continue.
		initTask.Enqueue(() =>
		{
			tabManager.Tabs[(int)selectedTab].Select();
			shopListManager.LinkToTab(tabManager);
			initTask.Next();
		});

		initTask.EnqueueLoadSprite(SpriteID.TabLabelRecoveryItem, s => tabManager[TabLocation.First].SetLabel(s));
		initTask.EnqueueLoadSprite(SpriteID.TabLabelProduceItem,  s => tabManager[TabLocation.Second].SetLabel(s));
		initTask.EnqueueLoadSprite(SpriteID.TabLabelOthers,       s => tabManager[TabLocation.Third].SetLabel(s));

		var request = makeSceneRequest<ResShopMain>();
		request.OnSuccess += (ResShopMain res) => {

			var buttonMakerList = new List<System.Action<CommandButton>>();

			buttonMakerList.Add(delegate(CommandButton button)
			{
				button.ChangeType(Title.CoinPurchaseColor, CommandButton.Type.BuyCoin);
				button.ButtonTapped += () => SceneManager.Instance.LoadSubScene(SubScene.CoinPurchase);
			});
		
			// The coin-purchase button is always added; the limited-shop button is added only when
			// the response flags a limited shop.
			if(res.isLimitedShop)
			{
				buttonMakerList.Add(delegate(CommandButton button)
				{
					button.ChangeType(Title.LimitedShop, limitedShopLabel);
					button.LoadOnTap(SubScene.LimitedShop);
				});
			}
			
			buttonGroupManager.AddButtonGroup(initTask, buttonMakerList.ToArray());
		
			var listDataDictionary = new List<List<ShopListData>>()
			{
				new List<ShopListData>(),
				new List<ShopListData>(),
				new List<ShopListData>()
			};
		
			foreach(var category in res.shopCategoryList)
			{
				// Category 1 goes into the first list, 2 into the second, and 3 or higher into the
				// third, matching the three tabs.
				listDataDictionary[Mathf.Min((int)(category.shopCategory), 3) - 1].AddRange(category.shopItemList.Select(x => new ShopListData(x)));
			}

			shopListManager.SetUp(initTask, listDataDictionary);

			// Builds the list using the selected tab's index, and starts the scene's task from its
			// completion callback.
			shopListManager.MakeList(
				()=>{
					startTask();
				},
				(int)selectedTab, 0
            );
		};
		StartCoroutine(request.Connect());
	}
}
