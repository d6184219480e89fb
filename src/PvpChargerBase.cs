/*
 * Base UI for the event star gauge and its recovery items, shared by the pre-live screen and event
 * live. Initialize sets UserStarCount and lights that many images. When a menu is assigned, it
 * also shows item counts, wires the menu buttons and registers onUseItem. Using an item goes
 * through charge (checks), the caller's callback, CreateConfirmPopup, itemUseConnection and, on a
 * successful response, onUseItem, which updates stars and item count and closes the menu.
 */
using System.Linq;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレライブシーンとイベントライブのUIの共通化用基底クラス
/// </summary>
public class PvpChargerBase : MonoBehaviour {
    /// <summary>
    /// Recovery item ids: they pick the counts out of eventItemInfo, and a used item whose id is
    /// not ItemFullId updates the mini label.
    /// </summary>
    protected const int ItemMiniId = 37;
    protected const int ItemFullId = 38;

	[SerializeField] protected Button chargeButton;
	[SerializeField] protected Button cancelButton;
	[SerializeField] protected Button fullButton;
	[SerializeField] protected Button miniButton;
	
	[SerializeField] protected GameObject menu;
	
	[SerializeField] protected Sprite hololliumOnSprite;
	[SerializeField] protected Image[] hololliumOnImages;
	
	[SerializeField] protected ImageString itemFullNum;
	[SerializeField] protected ImageString itemMiniNum;
	
	protected System.Action<ResPvpLiveItem> onUseItem;

	protected ResPvpEventStatus status;
	protected int maxEventStar;

	public int UserStarCount { get; private set; }
	
	/// <summary>
	/// プレライブシーンとイベントライブで共通する初期化処理
	/// </summary>
	/// <param name="recoverySeconds">回復に時間がかかるかどうか（デフォルトなら回復時間がない）</param>
	public virtual void Initialize(ResPvpUserEventStatusBase status, long recoverySeconds = 0, long customStarCount = -1)
	{
		this.status = status;
		maxEventStar = (int) status.maxEventStar;

		// With a recovery interval, stars regenerate from eventStarRecoveryTime, so status must be
		// a UserPvPEventStatus. For example, eventStar 2, 250 seconds elapsed and recoverySeconds
		// 100 give 2 + 250/100 = 4 by integer division, then clamped to 0..maxEventStar. Otherwise
		// a customStarCount other than -1 replaces status.eventStar.
		if (recoverySeconds != 0)
		{
			UserPvPEventStatus s = status as UserPvPEventStatus;
			// 現在の時間ー取り出されたステータスのイベントスター回復時刻
			var dur = Utility.GetUnixTime() - s.eventStarRecoveryTime;

			// これまで獲得したイベントスター数
			var count = (int) (status.eventStar + dur / recoverySeconds);
			updateUserStar(Mathf.Clamp(count, 0, (int) status.maxEventStar));
		}
		else
		{
			// 受け取ったステータスのイベントスターを表示する
		   updateUserStar((int) (customStarCount != -1 ? customStarCount : status.eventStar));
		}
		
		// 100%サプリの初期化等
		if (menu == null) return;
		
		// Reached only when a menu is assigned, so without one the item labels, button listeners
		// and use handler are never set up.
		var infos = status.eventItemInfo;
		
		itemFullNum.Initialize(ImageString.Type.MyPageInformation);
		itemMiniNum.Initialize(ImageString.Type.MyPageInformation);
			
		var fullInfo = infos.FirstOrDefault(i => i.recoveryItemId == ItemFullId);
		var miniInfo = infos.FirstOrDefault(i => i.recoveryItemId == ItemMiniId);
			
		// それぞれの個数表示
		if (fullInfo != null)
			itemFullNum.SetText(fullInfo.numRecoveryItem);
		if (miniInfo != null)
			itemMiniNum.SetText(miniInfo.numRecoveryItem);
			
		// メニュー表示と消滅のリスナー追加
			
		chargeButton.onClick.AddListener(() => menu.SetActive(true));
		cancelButton.onClick.AddListener(() => menu.SetActive(false));
			
		// TapSEを追加
		foreach (var b in new[] {chargeButton, cancelButton, fullButton, miniButton})
		{
			b.AddTapSE();
		}
		
		// 回復サプリを使った際の統合処理
		onUseItem += res =>
		{
			// サプリを減らす
			var id = (int) res.userItemList.itemId;
			
			// 100%かどうか
			var target = id == ItemFullId ? itemFullNum : itemMiniNum;
			
			// The local stock drops by one, while the label and the stars take the server's values
			// from the response.
			Player.Instance.ConsumeItem(id, 1);
			
			updateUserStar((int) res.userPvpEventStarRecoveryStatus.eventStar);
			target.SetText(res.userItemList.itemNum);

			menu.SetActive(false);
		};
	}

	/// <summary>
	/// Stops when stars are already at maximum, or when the player holds an entry for the item with
	/// a count of zero; an item absent from the list still reaches the callback with its master
	/// data.
	/// </summary>
	protected void charge(long itemId, System.Action<ItemMaster> callback)
	{
		if (UserStarCount >= status.maxEventStar)
		{
			SimplePopup.OkMessageWindow("ホロリウムは最大までチャージされています。", null);
			return;
		}
		
		var item = ItemMaster.GetByPK(itemId);
		
		var itemList = Player.Instance.UserItemList;
		
		var target = itemList.FirstOrDefault(i => i.itemId == itemId);

		if (target != null && target.itemNum == 0)
		{
			CreateWarningPopup(item.ItemName + "の残量が不足しています。");
			return;
		}
		callback(item);
	}

	public void CreateWarningPopup(string message)
	{
		BasePopUp<SimplePopup>.CreateInstance((popup) =>
		{
			popup.AddTopInformation(message);
			popup.AddButton(CanvasButton.Type.Purchase, LoadShopScene, CanvasButton.Type.Cancel);
		}, PopUpAlphaType.Light);
	}
	
	public void CreateConfirmPopup(string itemName, long itemId)
	{
		BasePopUp<SimplePopup>.CreateInstance(popup =>
		{
			popup.AddTopInformation(itemName + "を使用します。");

			popup.AddButton(CanvasButton.Type.OK,
				() => { itemUseConnection(itemId); },
				CanvasButton.Type.Cancel);
		}, PopUpAlphaType.Light);
	}
	
	/// <summary>
	/// onUseItem is added to OnSuccess as it is at this moment, so the UI only updates if
	/// Initialize ran with a menu before this.
	/// </summary>
	protected void itemUseConnection(long itemId)
	{
		var request = ApiClient.Instance.MakeRequest<ResPvpLiveItem>(new StringParam<long>("itemId", itemId));
		request.OnSuccess += onUseItem;
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// Lights the first starCount images; a count above the array length lights all of them.
	/// </summary>
	protected void updateUserStar(int starCount)
	{
		UserStarCount = starCount;
		
		// 表示するホロを発光させる処理
		foreach (var h in hololliumOnImages.Take(UserStarCount))
		{
			h.sprite = hololliumOnSprite;
		}
	}

    public void LoadShopScene()
    {
        SceneManager.Instance.LoadSubScene(SubScene.Shop, new ShopLoadParameter(TabLocation.Third));
    }

    public void ChangeHololliumOnSprite(Sprite sprite)
    {
	    hololliumOnSprite = sprite;
    }
}
