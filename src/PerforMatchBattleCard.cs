/*
 * Drives one card on the battle screen for either side. One of the two Initialize methods stores
 * the card's attack, HP and ids, wires its taps and starts loading its face texture. After that,
 * the owning unit panel calls the show and hide methods to mark use order, used state and the stat
 * box. A short tap on a player card goes through the button to the panel's selection logic; rival
 * cards have the button turned off and react only in OnPointerClick. A long tap on either side
 * makes the panel hide every card's stat box and then shows this card's.
 */
using Donuts.Common;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// PerforMatchBattleで使用するカードです。
/// 味方と敵の双方に使用されます。
/// </summary>
public class PerforMatchBattleCard : MonoBehaviour, IPointerClickHandler
{
	/// <summary>
	/// Gray level for the RGB of the tint BlackOutImage applies. Alpha stays 1, so a used card is
	/// darkened to 40 percent brightness rather than faded out.
	/// </summary>
	private const float Gray = 0.4f;
	[SerializeField]
	private RawImage avatar;
	[SerializeField]
	private Button button;
	[SerializeField]
	private Image frame;
	[SerializeField]
	private Sprite[] frameSprites;
	[SerializeField]
	private Image selectedFrame;
	[SerializeField]
	private Sprite[] selectNumSprites;
	[SerializeField]
	private Image infoFrame;
	[SerializeField]
	private ImageString atk;
	[SerializeField]
	private ImageString hp;
	[SerializeField]
	private LongTapController longTapController;

	// 味方と相手を識別するため
	private PerforMatchBattleUnitPanel.User userType;
	/// <summary>
	/// Set by both Initialize methods and called back into by the tap and long-tap listeners, so a
	/// card must be initialized before it can be tapped.
	/// </summary>
	private PerforMatchBattleUnitPanel unitPanel;

	/// <summary>
	/// カードの攻撃値です
	/// </summary>
	public long Atk { get; private set; }
	/// <summary>
	/// カードの生命値です
	/// </summary>
	public long Hp { get; private set; }
	/// <summary>
	/// カードのマスターIdです
	/// </summary>
	public long CardId { get; private set; }
	/// <summary>
	/// 自分のカードならカードのIdが、相手のカードなら-1が代入されています
	/// </summary>
	public long UserCardId { get; private set; }
	/// <summary>
	/// カードの選択状態を表します
	/// </summary>
	public bool IsSelected { get; private set; }

	/// <summary>
	/// 自分のカードを初期化します
	/// </summary>
	/// <param name="unitCard">カードの情報</param>
	/// <param name="panel">カードを生成したパネル</param>
	public void InitializeForPlayer(NetworkModel.UnitCard unitCard, PerforMatchBattleUnitPanel panel)
	{
		var unit = unitCard.UserCard;

		unitPanel = panel;
		userType = PerforMatchBattleUnitPanel.User.Player;
		UserCardId = unitCard.userCardId;
		// Each call adds one more listener, so initializing the same card twice makes one tap run
		// the selection twice.
		button.onClick.AddListener(() =>
		{
			// While the long-tap controller reports it has fired, the tap does nothing, so a long
			// press does not also select the card.
			if (longTapController.IsInvoked)
                return;

			SoundManager.Instance.PlaySE(SE.ButtonTap);
			unitPanel.HideAllCardInfo();
			unitPanel.UpdateSelectUnit(this);
		});

		setCommonData(unit.Master, unit.atk, unit.hp, unit.cardId);
	}

	/// <summary>
	/// 相手のカードを初期化します
	/// </summary>
	/// <param name="card">カードの情報</param>
	/// <param name="panel">カードを生成したパネル</param>
	public void InitializeForRival(NetworkModel.TeamBattleRivalUnitCard card, PerforMatchBattleUnitPanel panel)
	{
		var master = CardMaster.GetByPK(card.cardId);

		userType = PerforMatchBattleUnitPanel.User.Rival;
		// With the button off, taps on rival cards reach only OnPointerClick.
		button.enabled = false;
		unitPanel = panel;
		UserCardId = -1;
		setCommonData(master, card.atk, card.hp, card.cardId);
	}

	// 生成状況に依存しない初期化を行います
	private void setCommonData(CardMaster master, long atk, long hp, long cardId)
	{
		Atk = atk;
		Hp = hp;
		CardId = cardId;
		IsSelected = false;

		// Only this card's stat box ends up visible, because the panel first hides all the others.
		longTapController.OnLongTap.AddListener(() =>
		{
			SoundManager.Instance.PlaySE(SE.ButtonTap);
			unitPanel.HideAllCardInfo();
			ShowInfo();
		});

		this.atk.Initialize(ImageString.Type.MyPageInformation);
		this.hp.Initialize(ImageString.Type.MyPageInformation);
		// Loading is asynchronous. Avatar and frame stay hidden until the texture arrives, which
		// can be after initialization has returned.
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(master.GetCardFaceFileName(), (tex) =>
		{
			avatar.texture = tex;
			avatar.enabled = true;
			// The card type's enum value indexes frameSprites, so the array needs one sprite for
			// each value, in enum order.
			frame.sprite = frameSprites[(int)master.CardTypeMaster.LiveCardType];
			frame.enabled = true;
		});
	}

	/// <summary>
	/// カードを使用済みの状態に変更します
	/// </summary>
	public void BlackOutImage()
	{
		button.enabled = false;
		Color c = new Color(Gray, Gray, Gray);
		avatar.color = c;
		frame.color = c;
		if (userType == PerforMatchBattleUnitPanel.User.Rival)
		{
			button.enabled = false;
		}
	}

	/// <summary>
	/// カードに戦闘でのカード使用順を表す画像を貼り付けます
	/// </summary>
	/// <param name="selectedNum">使用順（0:１枚目, 1:２枚目, 2: ３枚目）</param>
	public void ShowSelectFrame(int selectedNum)
	{
		selectedFrame.gameObject.SetActive(true);
		// selectedNum 0 to 2 picks the sprite. A value at or beyond selectNumSprites' length
		// throws IndexOutOfRangeException.
		selectedFrame.sprite = selectNumSprites[selectedNum];
		IsSelected = true;
	}

	/// <summary>
	/// 使用順を表す画像を隠します
	/// </summary>
	public void HideSelectFrame()
	{
		selectedFrame.gameObject.SetActive(false);
		IsSelected = false;
	}

	/// <summary>
	/// HPや攻撃力を表す情報枠を表示します
	/// </summary>
	public void ShowInfo()
	{
		infoFrame.gameObject.SetActive(true);
		// Values are written again on each show, from the Atk and Hp stored at initialization.
		atk.SetText(Atk);
		hp.SetText(Hp);
	}

	/// <summary>
	/// HPや攻撃力を表す情報枠を隠します
	/// </summary>
	public void HideInfo()
	{
		infoFrame.gameObject.SetActive(false);
	}


	/// <summary>
	/// 相手のカードにインプットした場合の処理です
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		// Only rival cards act here; player cards are handled by their button listener. While the
		// long tap counts as fired, the tap is ignored, so the box it just opened is not hidden at
		// once.
		if (userType == PerforMatchBattleUnitPanel.User.Rival && !longTapController.IsInvoked)
		{
			unitPanel.HideAllCardInfo();
			SoundManager.Instance.PlaySE(SE.ButtonTap);
		}
	}
}
