/*
 * Shows one owned collection item as a toggleable cell and drives the popups for it. Initialize
 * fills in the name and count and queues the texture load. UpdateData refreshes the trap count and
 * guard badge. A click opens an info popup offering battle or guarding. Guarding checks the owned
 * count of item 5 and lets the player pick how many to use, within the 99-trap cap. It sends that
 * choice to the server, and on success deducts item 5 locally and asks the owning panel to refresh
 * its trap data.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using NetworkModel;
using UnityEngine.EventSystems;
using Donuts.Network;
using System;
using Donuts.Common;

public class CollectItemInfo : MonoBehaviour, IPointerClickHandler
{
	const int MaxTrapSetNum = 99;
	const int GuardNumIconChangeBorder = 10;
	const int GuardNumIconSmallWidth = 36; 
	const int GuardNumIconBigWidth = 46; 

	[SerializeField] Toggle toggle;
	[SerializeField] Image frame;
	[SerializeField] RawImage	ItemImage;
	[SerializeField] Text		itemName;
	[SerializeField] Text numCount;
	[SerializeField] GameObject guardIcon;
	[SerializeField] RectTransform guardNumIcon;
	[SerializeField] ImageString trapCount;

	[SerializeField] Sprite normalFrame;
	[SerializeField] Sprite pickupFrame;
	CollectItemsPanel collectItemsPanel;
	UserCollectionItem userCollectionItem;
	CollectionItemMaster collectionItemMaster;

	Texture itemTexture;
	Sprite guardNumIconSprite;
	Sprite guardNumIconLongSprite;

	/// <summary>
	/// 初期情報設定
	/// </summary>
	/// <param name="task">Task.</param>
	/// <param name="collectItemsPanel">Collect items panel.</param>
	/// <param name="data">Data.</param>
	public void Initialize(TaskQueue task, CollectItemsPanel collectItemsPanel, UserCollectionItem data, Action callback)
	{
		userCollectionItem = data;
		this.collectItemsPanel = collectItemsPanel;

		collectionItemMaster = CollectionItemMaster.GetByPK(data.collectionItemId);
		itemName.text = collectionItemMaster.CollectionItemName;
		numCount.text = userCollectionItem.retentionNum.ToString();

		task.EnqueueLoadTexture(collectionItemMaster.GetItemFileName(), t => 
		{
			itemTexture = t;
			ItemImage.texture = itemTexture;
		});

		// This step is queued after the texture load, so callback runs from it and Next is then
		// called to let the queue continue.
		task.Enqueue(() => 
		{
			// The guard icon stays hidden here and is only shown by UpdateData, which
			// InitializeAfterAnimation calls later.
			guardIcon.SetActive(false);
			callback();
			task.Next();
		});
	}

	/// <summary>
	/// アニメーション後にある情報更新を行います.
	/// </summary>
	public void InitializeAfterAnimation()
	{
		UpdateData();
	}

	public void UpdateData(UserCollectionItem data = null)
	{
		// Passing null keeps the item already held, so InitializeAfterAnimation just redraws the
		// current data.
		userCollectionItem = data ?? userCollectionItem;

		long trapNum = userCollectionItem.trapNum;
		guardIcon.SetActive(trapNum > 0);
		// The badge widens at ten traps: 9 gives width 36, while 10 or more gives 46.
		guardNumIcon.SetSizeDeltaX(trapNum >= GuardNumIconChangeBorder ? GuardNumIconBigWidth : GuardNumIconSmallWidth);
		trapCount.SetText(trapNum);
	}

	public void OnToggleChanged()
	{
		frame.sprite = toggle.isOn ? pickupFrame : normalFrame;
	}

	/// <summary>
	/// アイテム情報ボタン処理
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		SoundManager.Instance.PlaySE(SE.ButtonTap);
		createCollectItemInfoPopup ();
	}

	/// <summary>
	/// コレクションアイテム情報表示用ポップアップ生成.
	/// </summary>
	void createCollectItemInfoPopup()
	{
		BasePopUp<SimplePopup>.CreateInstance(popup => 
		{
			popup.AddTitle();
			popup.AddCollectItemInfoArea(userCollectionItem);
			popup.AddButton(CanvasButton.Type.Battle,
				() => 
				{
					UserBattleEnemySelectLoadParameter loadParameter = new UserBattleEnemySelectLoadParameter(userCollectionItem.collectionItemId);
					SceneManager.Instance.LoadSubScene(SubScene.UserBattleEnemySelect, loadParameter);
				},
				CanvasButton.Type.CollectGuard,
				() => 
				{
					var master = ItemMaster.GetByPK (5);
					long num = master.GetPlayerItemIdNum();
					// With none of item 5 owned, a warning is shown instead, and its OK button
					// reopens this info popup rather than just closing.
					if(num > 0)
					{
						createCollectGuardPopup();
					}
					else
					{
						BasePopUp<SimplePopup>.CreateInstance(warining =>
						{
							warining.AddTitle();
							warining.AddTopInformation(MessageManager.GetMessage(MessageID.UserBattleNoCollectGuard));
							warining.AddButton(CanvasButton.Type.OK, () => createCollectItemInfoPopup(), CanvasButton.Type.None, null);
						}, PopUpAlphaType.Light);
					}

				}, false, userCollectionItem.retentionNum == 0 || userCollectionItem.trapNum == MaxTrapSetNum);
		}, PopUpAlphaType.Light);
	}

	/// <summary>
	/// コレクション罠保護用ポップアップ生成
	/// </summary>
	void createCollectGuardPopup()
	{
		var master = ItemMaster.GetByPK (5);
		long num = master.GetPlayerItemIdNum();

		// The usable number is capped both by what is owned and by the room left under
		// MaxTrapSetNum. For example, owning 10 with 95 already set gives min(10, 4) = 4.
		int maxUsableNum = Math.Min((int)num,(MaxTrapSetNum - (int)userCollectionItem.trapNum));

		BasePopUp<SimplePopup>.CreateInstance(popup => 
		{
			popup.AddTitle();
			popup.AddTopInformation(MessageManager.GetMessage(MessageID.UserBattleUseCollectGuard));
			popup.AddCollectGuardUseArea(maxUsableNum);
			popup.AddButton(CanvasButton.Type.Decide,
				() => 
				{
					collectionTrapCorrespond(popup.SelectedCollectGuardItem);
				},
				CanvasButton.Type.Cancel,
				() => 
				{
					// Cancelling returns to the item info popup.
					createCollectItemInfoPopup();
				});
		}, PopUpAlphaType.Light);
	}

	/// <summary>
	/// コレクション設置数変更用.
	/// </summary>
	void collectionTrapCorrespond(long trapNum)
	{
		// The request carries the item id and the chosen count. Only on success are the local
		// inventory and the panel changed, both by the same trapNum.
		Request<ResCollectionTrap> req = ApiClient.Instance.MakeRequest<ResCollectionTrap>(new StringParam<long>("collectionItemId",userCollectionItem.collectionItemId),
			new StringParam<long>("useNum",trapNum));
		req.OnSuccess += res => 
		{
			//プレイヤーの持ち物情報データ更新
			Player.Instance.ConsumeItem(5, (int)trapNum);
			//アイテムの変更を反映
			collectItemsPanel.UpdateTrapData();
		};
		StartCoroutine(req.Connect());
	}
}
