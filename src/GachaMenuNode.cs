using UnityEngine;
using System.Linq;
using UnityEngine.UI;

using NetworkModel;
using Donuts.Network;
using Donuts.Common;

/// <summary>
/// Menu node for one gacha. It builds one button per payment detail, caches the player's balance
/// for each non-coin payment type, and asks for confirmation before calling the server.
/// </summary>
public class GachaMenuNode : GachaLikeMenuNodeBase
{
	[SerializeField]
	private RawImage menuAttention;
	[SerializeField]
	private Texture2D statusTextureTutorial, statusTextureFriendPoint, statusTextureEventTicket;

	readonly Vector2 TutorialArrowPositoinButton = new Vector2(130f, -85f);
	readonly Vector2 TutorialArrowPositoinPopup  = new Vector2(-150f, -150f);
	
	
	protected override void createButtons(TaskQueue task, GachaLikeItem dataBase)
	{
		var data = (Gacha)dataBase;

		// During the tutorial only category 1 stays pressable; every other menu is greyed out and
		// loses its click listeners.
		if(SingletonBase<TutorialManager>.Instance.InTutorial && data.category != 1)
		{
			//押せなくする
			menuButton.transition = Selectable.Transition.None;
			menuButton.image.color = Color.gray;
			menuButton.onClick.RemoveAllListeners();
		}
		
		// The attention image is loaded only when a path is set; otherwise it stays disabled.
		if(data.menuDescriptionPath != string.Empty)
		{
			//アテンションイメージ
			task.EnqueueLoadTexture(data.menuDescriptionPath, (tex) =>
			{
				menuAttention.texture = tex;
				menuAttention.enabled = true;
			});
		}
		
		// Type starts as Coin, whose balance is always held, and ends up as the last non-coin
		// payment type among the details. It picks the status texture below.
		Type = PaymentType.Coin;
		
		foreach(GachaDetail detail in data.gachaDetails)
		{
			var type = (PaymentType)detail.paymentType;
			
			if(type != PaymentType.Coin)
			{
				Type = type;
				
				// Balances are cached once per type, so the first detail of a type decides which
				// item is counted. A missing item counts as 0.
				if(manager.ResourceNum.ContainsKey(type) == false)
				{
					bool f(UserItem i) { return i.itemId == detail.ticketItemId; }
					var item = SingletonBase<Player>.Instance.UserItemList.FirstOrDefault(f);
					
					manager.ResourceNum.Add(type, item != null ? item.itemNum : 0);
				}
			}
			
			// Captured per detail so each button confirms its own detail.
			var d = detail;
			createButton(detail.buttonPath_normal, type, detail.usePoint, () => showConfirmPopup(d));
		}
		
		if(SingletonBase<TutorialManager>.Instance.InTutorial)
		{
			StatusTexture = statusTextureTutorial;
		}
		else if(Type == PaymentType.FriendPoint)
		{
			StatusTexture = statusTextureFriendPoint;
		}
		else if(Type == PaymentType.EventTicket)
		{
			StatusTexture = statusTextureEventTicket;
		}
	}
	public override void SetActive(bool isActive)
	{
		// The attention image is shown only while the node is inactive.
		menuAttention.gameObject.SetActive(!isActive);
		base.SetActive(isActive);
	}
	void showConfirmPopup(GachaDetail data)
	{
		var paymentType = (PaymentType)data.paymentType;
		var gachaMaster = GachaMaster.GetByPK(data.gachaId);
		// The total cost is the unit cost times the draw count, e.g. 300 per draw × 10 draws =
		// 3000.
		long point      = data.usePoint * data.continueNum;
		
		BasePopUp<SimplePopup>.CreateInstance(popup =>
		{
			popup.AddTitle();
			
			string message    = MessageManager.GetMessage(MessageID.GachaConfirm, gachaMaster.GachaName);
			string cautionMsg = (manager as GachaManager).CautionMessage;
			
			// A zero total is a free draw, so there is no cost line and no before/after area.
			if(point == 0)
			{
				popup.AddTopInformation(message + cautionMsg);
			}
			else
			{
				//無料以外
				message   += paymentType != PaymentType.EventTicket? 
					"\n" + MessageManager.GetMessage((MessageID)((int)paymentType - (int)PaymentType.Coin + (int)MessageID.GachaCostCoin), point):
					"\n" + MessageManager.GetMessage(MessageID.GachaCostTargetTicket, ItemMaster.GetByPK(data.ticketItemId).ItemName, point);
					
				popup.AddTopInformation(message + cautionMsg);
						
				// The payment type name must exist in PopupPartBeforeAfter.Type, and ResourceNum
				// must hold this type, which createButtons adds only for non-coin types.
				var t = paymentType.ToString().ToEnum<PopupPartBeforeAfter.Type>();
				var n = manager.ResourceNum[paymentType];
				
				// Shows the balance before and after, e.g. 50 owned and a cost of 30 gives 50 →
				// 20.
				popup.AddBeforeAfterArea(t, n, n - point);
			}
			
			popup.AddBottomInformation(MessageID.GachaWarning, TextAnchor.MiddleLeft);
			popup.AddButton(CanvasButton.Type.Yes, () => startGacha(data), CanvasButton.Type.No);
			
			//チュートリアル時の誘導
			if(SingletonBase<TutorialManager>.Instance.InTutorial)
			{
				SingletonMonoBehaviour<TutorialPointerManager>.Instance.Show(TutorialArrowPositoinPopup);
				// When the popup closes, the tutorial arrow moves back to the menu button.
				popup.OnClose += ShowTutorialArrow;
			}
			
		});
	}
	void startGacha(GachaDetail data)
	{
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResGachaResult>(
			new StringParam<long>("gachaId", data.gachaId),
			new StringParam<long>("continueNum", data.continueNum),
			new StringParam<long>("paymentType", data.paymentType));
			
		// Server state is copied into Player before the result scene loads, so later screens see
		// the new cards and items. A null list means nothing of that kind was returned.
		request.OnSuccess += (ResGachaResult res) =>
		{
			//ユーザーパラメータ系のコピー
			Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);
			
			if(res.userCardList != null)
			{
				SingletonBase<Player>.Instance.AddCards(res.userCardList);
			}
			if(res.userCardPotential != null)
			{
				SingletonBase<Player>.Instance.AddCardPotentials(res.userCardPotential);
			}
			if(res.userItem != null)
			{
				SingletonBase<Player>.Instance.AddItems(res.userItem);
			}
			
			// Input stays blocked while card assets preload. It is released in the last queued
			// step, just before the result sub-scene loads.
			InputBlocker.Instance.Block();
			
			var task = new TaskQueue();
			
			// Preloads are enqueued before the scene-change step so that step runs only after
			// them.
			res.getCardList.ForEach(c => c.PreLoad(task));
			
			task.Enqueue(() =>
			{
				var subScene = data.paymentType == (long)PaymentType.EventTicket ? SubScene.LastSupply : SubScene.EventResult;
				
				InputBlocker.Instance.Release();
				SingletonMonoBehaviour<TutorialPointerManager>.Instance.Hide();
				
				SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(subScene, 
					new GachaResultLoadParameter(BannerIndex, res.getCardList, res.popupMessage));
			});
			
			task.Start();
		};
		
		StartCoroutine(request.Connect());
	}
	public void ShowTutorialArrow()
	{
		SingletonMonoBehaviour<TutorialPointerManager>.Instance.Show(TutorialArrowPositoinButton);
	}
}
