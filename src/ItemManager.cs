/*
 * Builds the item screen: a shop button, three tabs and one item list per tab. Start queues its
 * setup steps on initTask, and startTask runs them in order; each step calls initTask.Next to
 * continue. createListData adds one inner list to dataList per call, in call order. That order
 * matches the first, second and third tab labels loaded above.
 */
using NetworkModel;
using System.Linq;
using System.Collections.Generic;
using Donuts.Network;
using Donuts.Common;
using UnityEngine;

public class ItemManager : SubSceneBase
{
	[SerializeField]
	private Canvas subSceneCanvas;
	[SerializeField]
	private ButtonGroupManager buttonGroupManager;
	[SerializeField]
	private ItemListManager itemListManager;
	[SerializeField]
	private TabManager tabManager;

	private List<List<PopupItemListData>> dataList;
	
	protected override Title title
	{
		get { return Title.Item; }
	}
	
	void Start()
	{
		//下部ボタンを作る
		buttonGroupManager.AddButtonGroup(initTask,
			button =>
			{
				button.ChangeType(Title.Shop, CommandButton.Type.Shop);
				button.LoadOnTap(SubScene.Shop);
			}
		);
		
		//タブを作る
		tabManager.SetUp(initTask);
		
		initTask.Enqueue(() =>
		{
			itemListManager.LinkToTab(tabManager);
			initTask.Next();
		});

		initTask.EnqueueLoadSprite(SpriteID.TabLabelRecoveryItem, s => tabManager[TabLocation.First].SetLabel(s));
		initTask.EnqueueLoadSprite(SpriteID.TabLabelProduceItem, s => tabManager[TabLocation.Second].SetLabel(s));
		initTask.EnqueueLoadSprite(SpriteID.TabLabelOthers, s => tabManager[TabLocation.Third].SetLabel(s));

		//MASTERからプロパティをコピーして、所持情報を重ねる
		dataList = new List<List<PopupItemListData>>();
		
		createListData(ItemCategory.Recovery);
		createListData(ItemCategory.ProduceItem);
		// Unlike the first two, the third list merges three categories into one.
		createListData(ItemCategory.Other, ItemCategory.Ticket, ItemCategory.EventItem);
		
		itemListManager.SetUp(initTask, dataList); 
		
		// MakeList gets initTask.Next as its callback, so the queue resumes only after the list is
		// built.
		initTask.Enqueue
		(() =>
			itemListManager.MakeList(initTask.Next, 0, 0)
		);
		
		startTask();
	}
	
	/// <summary>
	/// Takes master rows of each category with DeleteFlg 0. Every category except Other is narrowed
	/// to items the player owns. The combined rows become one inner list appended to dataList.
	/// </summary>
	void createListData(params ItemCategory[] itemCategories)
	{
		var itemMasterData = new List<ItemMaster>();

		foreach(var category in itemCategories)
		{
			bool f(ItemMaster m) { return m.ItemCategory == (int)category && m.DeleteFlg == 0; }
			var items = MasterBase<ItemMaster>.FindAll(f);
			
			if(category != ItemCategory.Other) items = ownedItemFilter(items);
			
			itemMasterData.AddRange(items);
		}
		
		dataList.Add(
			itemMasterData.Select(p => new PopupItemListData(p)).ToList()
		);
	}

	/// <summary>
	/// The inner join on item ID keeps master rows that have a matching user item, in master order.
	/// A row matched by two user entries would appear twice.
	/// </summary>
	List<ItemMaster> ownedItemFilter(List<ItemMaster> master)
	{
		master = master.Join(SingletonBase<Player>.Instance.UserItemList, 
			m => m.ItemId, 
			user => user.itemId, 
			(m, user) => m).ToList();
			
		return master;
	}
}
