/*
 * Manages a consumable item button that, once used in a battle, reveals the rival's card use
 * order. Initialize reads the item count and wires the button. A tap with items left asks for
 * confirmation; connectUseItem then calls the server and updates the stored items and the count
 * display. If the server reports the effect as applied, an animation chain runs: hideConey fades
 * and slides this object out, iTween then calls showRivalStatus, which after a short delay fades
 * in the rival status panel and fills in the rival order, and finally finishAnimation releases
 * input and deactivates this object.
 */
using Donuts.Common;
using System.Linq;
using Donuts;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;
using NW = global::NetworkModel;
using ReqType = Donuts.Network.IParamElement;
using System;
/// <summary>
/// 適応アイテム（何尻軍）を発動させるためのGameObjectです
/// 発動した場合、次の１試合だけ相手のカードの攻撃順が見えるようになる
/// </summary>
public class PerforMatchBattleSpyConey : MonoBehaviour
{
	/// <summary>
	/// Used both to look up the item master and as the itemId sent to the server.
	/// </summary>
	private const long SpyConeyId = 41;        // 何尻軍のItemId
	private const float ConeyFadeTime = 1.3f;  // 消えるまでの時間
	private const float ConeyMovePosX = 65;    // x軸に移動する量
	private const float StatusFadeTime = 0.5f; // 表示されるまでの時間
	private const float StatusyMovePosX = 300; // x軸へ移動する量
	private const float DelayTime = 0.2f;      // 対戦相手のステータスを薄い状態で出すまでの時間
	[SerializeField]
	private ImageString blackFrameText; // 残機表示のための数字（枠）
	[SerializeField]
	private ImageString numText;		// 残機表示のための数字（残機数）
	[SerializeField]
	private Button button;				// 自分のボタン
	[SerializeField]
	private PerforMatchBattleUnitPanel rivalPanel;
	[SerializeField]
	private PerforMatchBattleStatus rivalStatusPanel;

	private NW.ResTeamBattleMain mainRes;
	private long battleId;
	/// <summary>
	/// Count shown on screen. It starts from the player's inventory and drops by one after each
	/// successful use response.
	/// </summary>
	private long itemNum;

	/// <summary>
	/// Kept from the use response because showRivalStatus reads the rival order from it later,
	/// after the first animation and outside the request callback.
	/// </summary>
	private NetworkModel.ResTeamBattleItem res;

	public void Initialize(NW.ResTeamBattleMain res, long battleId)
	{
		mainRes = res;
		this.battleId = battleId;

		// The item's master is looked up by its id, so a player without the item sees a count of zero.
		var master = ItemMaster.GetByPK(SpyConeyId);

		// 残機の表示を初期化
		itemNum = master.GetPlayerItemIdNum();
		numText.SetText(itemNum);
		blackFrameText.Initialize(ImageString.Type.MyPageInformation);
		// The frame text pads to two digits, so 3 shows as 03, while numText shows the plain
		// number.
		blackFrameText.SetText(itemNum.ToString("D2"));

		// ボタンをセット
		button.AddTapSE();
		button.onClick.AddListener(
			() =>
			{
				// 残機がある場合
				if (itemNum > 0)
				{
					// With items left, the player is asked to confirm first; only Yes sends the
					// request.
					BasePopUp<SimplePopup>.CreateInstance(
					(p) =>
					{
						p.AddTopInformation(master.ItemName + "を使用します。\nよろしいですか？",
							HelpID.None);
						p.AddButton(
							CanvasButton.Type.Yes,
							() =>
							{
								connectUseItem();
							},
							CanvasButton.Type.No
						);
					},
					PopUpAlphaType.Light);
				}
				// 残りがない場合
				else
				{
					SimplePopup.OkMessageWindow(master.ItemName + "がありません。" , null);
				}
			}
		);
	}

    /// <summary>
    /// 何尻軍を使用できるかどうかを伝えるAPIを使用します
    /// </summary>
    private void connectUseItem()
	{
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<NW.ResTeamBattleItem>(
		new ReqType[]{
			new StringParam<long>("itemId", SpyConeyId),
			new StringParam<long>("battleId", battleId)
		});
		request.OnSuccess += (res) =>
		{
			this.res = res;
			// アイテムを減らす
			SingletonBase<Player>.Instance.AddItems(res.userItemList);

			// 残機を表示
			itemNum--;
			// The count drops on every successful response, whether or not the effect below was
			// applied.
			numText.SetText(itemNum);
			blackFrameText.SetText(itemNum.ToString("D2"));

			// アイテムが使用できた場合に対戦相手のカードの使用順を見えるようにする
			if (res.teamBattleItemStatus.isHackingScope)
			{
				// Input stays blocked for the whole animation chain and is released only in the
				// callback run at its end.
				InputBlocker.Instance.Block();
				SoundManager.Instance.PlaySE(SE.UseItem);
				hideConey(() =>
				{
					InputBlocker.Instance.Release();
					gameObject.SetActive(false);
				});
			}
		};
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// 何尻軍を薄くして遠ざける演出
	/// </summary>
	private void hideConey(Action callback)
	{
		var fadeConfig = new CanvasRendererFadeConfig(1.0f, 0f, ConeyFadeTime, this);
		CanvasRenderer[] renderers = GetComponentsInChildren<CanvasRenderer>(true);

		renderers.ForEach(t => t.FadeAlpha(fadeConfig));
		// iTween calls showRivalStatus by name on this GameObject when the move ends, passing
		// callback along, so renaming that method breaks the chain.
		iTween.MoveAdd(gameObject, iTween.Hash("x", ConeyMovePosX,
											   "time", ConeyFadeTime,
											   "easetype", iTween.EaseType.easeOutSine,
											   "oncomplete", "showRivalStatus",
											   "oncompletetarget", gameObject,
											   "onCompleteParams", callback));
	}

	/// <summary>
	/// 何尻軍の効果で相手のカードの使用順が見えるようになる
	/// </summary>
	private void showRivalStatus(Action callback)
	{
		// Waits DelayTime (0.2 s) before starting; the panel then fades from alpha 0 to 1 and
		// slides 300 units left over 0.5 s.
		StartCoroutine(GameUtility.WaitSeconds(() =>
		{
			var fadeConfig = new CanvasRendererFadeConfig(0f, 1.0f, StatusFadeTime, this);
			CanvasRenderer[] renderers = rivalStatusPanel.GetComponentsInChildren<CanvasRenderer>(true);

			renderers.ForEach(t => t.FadeAlpha(fadeConfig));
			iTween.MoveAdd(rivalStatusPanel.gameObject, iTween.Hash("x", -StatusyMovePosX,
																	"time", StatusFadeTime,
																	"oncomplete", "finishAnimation",
																	"easetype", iTween.EaseType.easeOutCubic,
																	"oncompletetarget", gameObject,
																	"onCompleteParams", callback));
			// The rival order is filled in and the panel activated right after its fade and move
			// are started.
			rivalPanel.SetRivalOrder(res.teamBattleItemStatus.teamBattleRivalUnitOrderList);
			rivalStatusPanel.gameObject.SetActive(true);
		}, DelayTime));
	}

	private void finishAnimation(Action callback)
	{
		// The null check lets the chain end without a callback.
		if (callback != null)
		{
			callback();
		}
	}
}
