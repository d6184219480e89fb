/*
 * Wraps one UserCard as a list entry and works out its usage labels and whether it can be
 * selected, using a CardListSelectConfig. The constructor copies the drag and multi-select flags
 * from the config and then calls Reload. Reload recomputes the flags from the player's current
 * units, event units and profile card and from the card's lock state. Callers run Reload again
 * after any of these change. A card starts selectable and each enabled check can only clear that,
 * so a single blocking condition is enough.
 */
using NetworkModel;
using Donuts.Common;
using System.Linq;

public class CardListData : IListData
{
	public CardListData(UserCard card, CardListSelectConfig config, bool isSelected = false)
	{
		this.config = config;
		this.Card = card;
		this.IsSelected = isSelected;
		this.IsPickuped = false;
		this.IsDraggable = config.IsDraggable;		
		this.IsMultiSelect = config.IsMultiSelect;
		Reload();
	}
	
	private CardListSelectConfig config;

	/// <summary>
	/// 選択されているかどうか
	/// </summary>
	public bool IsSelected
	{
		get;
		set;
	}

	/// <summary>
	/// ピックアップされているかどうか
	/// </summary>
	public bool IsPickuped
	{
		get;
		set;
	}

	/// <summary>
	/// 選択可能かどうか
	/// </summary>
	public bool IsSelectable
	{
		get;
		private set;
	}

	/// <summary>
	/// 長押しでドラッグ可能かどうか
	/// </summary>
	public bool IsDraggable
	{
		get;
		private set;
	}

	/// <summary>
	/// 複数の選択が可能かどうか
	/// </summary>
	public bool IsMultiSelect
	{
		get;
		private set;
	}

	/// <summary>
	/// カードを表すUserCardモデル
	/// </summary>
	public UserCard Card
	{
		get;
		private set;
	}

	/// <summary>
	/// プロフィールで使うカード
	/// </summary>
	public bool UseProfile
	{
		get;
		private set;
	}

	/// <summary>
	/// 編成で使うカード
	/// </summary>
	public bool UseUnit
	{
		get;
		private set;
	}

	/// <summary>
	/// イベントで使える編成で使うカード
	/// </summary>
	public bool UseEventUnit
	{
		get;
		private set;
	}

	/// <summary>
	/// ロックされているか
	/// </summary>
	public bool Locked
	{
		get;
		private set;
	}

	public void Reload()
	{
		// Selectable is reset to true on every call, so a card that was blocked becomes selectable
		// again once the blocking condition goes away.
		IsSelectable = true;

		// UseUnit and the other usage flags, and Locked, are recomputed only when their label is
		// shown; otherwise they keep their previous value, which is false right after
		// construction.
		if(config.ShowUseUnitLabel)
		{
			UseUnit =
				Player.Instance.UserUnitList.Any(unit=> unit.unitCardList.Any(c=> c.userCardId == Card.userCardId));
			
			if (!config.CanSelectUseUnit && UseUnit)
			{
				IsSelectable = false;
			}
		}

		if(config.ShowUseEventUnitLabel)
		{
			UseEventUnit =
				Player.Instance.UserEventUnitList.Any(unit=> unit.unitCardList.Any(c=> c.userCardId == Card.userCardId));
			
			if (!config.CanSelectEventUnit && UseEventUnit)
			{
				IsSelectable = false;
			}
		}

		if(config.ShowUseProfileLabel)
		{
			UseProfile =
				Player.Instance.UserStatus.profileCardId == Card.userCardId;

			if (!config.CanSelectUseProfile && UseProfile)
			{
				IsSelectable = false;
			}
		}

		if(config.ShowLockedLabel)
		{
			Locked = Card.Locked;
			
			if (!config.CanSelectLocked && Locked)
			{
				IsSelectable = false;
			}
		}
		
		// The level check runs whatever the Show flags say; for example, a card at level 80 with
		// MaxLevel 80 is blocked when CanSelectLevelMax is false.
		if (!config.CanSelectLevelMax && Card.level >= Card.Master.MaxLevel)
		{
			IsSelectable = false;
		}

		// After Reload, an entry that cannot be selected is not left selected.
		if (!IsSelectable)
		{
			IsSelected = false;
		}
	}
}
