/*
 * Defines the list's row component. The non-generic ListNode lets the content handle any node
 * type. ListNodeBase links a node to its manager and content, picks the frame sprite from the
 * data's pickup and selection flags, and turns clicks into selection toggles and pickup. The first
 * tap on a row clears every other pickup and picks this row up; a second tap on the picked-up row
 * calls the manager's OnDecide. Subclasses set Data in ChangeData and then call the base.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>リストのノード部の基底クラス内で使うインターフェイス</summary>
public abstract class ListNode : MonoBehaviour
{
    /// <summary>終端処理</summary>
    public abstract void ChangeData(int dataId, IListData data);

    /// <summary>常駐データID</summary>
    public int DataId { get; set; }

    /// <summary>タップ可能かどうか</summary>
    public bool IsSelectable { get; set; }

    /// <summary>ノードを更新する</summary>
    public virtual void UpdateData()
    {
    }

    /// <summary>ノードをピックアップ状態にする</summary>
    public virtual void Pickup()
    {
    }
}

/// <summary>
/// リストのノード部の基底クラス
/// </summary>
/// <typeparam name="GenericData">IListDataを継承した保持するデータのクラス</typeparam>
/// <typeparam name="GenericManager">ListManagerBaseを継承したマネージャー部のクラス</typeparam>
/// <typeparam name="GenericScroll">ScrollListBaseを継承したContent部のクラス</typeparam>
public class ListNodeBase<GenericData, GenericManager, GenericScroll> : ListNode, IPointerClickHandler
        where GenericData : IListData where GenericManager : ListManagerBase<GenericData, GenericScroll> where GenericScroll : ScrollListBase<GenericData>
{
	#region Variable

	/// <summary>ノードの基礎部分のイメージ</summary>
	[SerializeField]
	protected Image uiBaseImage;
	/// <summary>ListManagerへの参照</summary>
	protected GenericManager listManager;
	/// <summary>ListContentへの参照</summary>
	protected GenericScroll scrollList;
	/// <summary>保持しているデータ</summary>
	[HideInInspector]
	public GenericData Data;
	#endregion

	#region メソッド

	#region 初期設定

	/// <summary>
	/// Finds the manager and content among the parents. This is not virtual, so a subclass Awake
	/// hides it and must call it explicitly.
	/// </summary>
	protected void Awake()
	{
		// リスト部、コンテンツ部の取得
		listManager = GetComponentInParent<GenericManager>();
		scrollList = GetComponentInParent<GenericScroll>();
	}
	#endregion

	#region ノード部初期化処理

	public override void ChangeData(int dataId, IListData data)
	{
        // Does not assign Data; subclasses set it before calling this, so UpdateData sees the new
        // item.
        DataId = dataId;

		UpdateData();
	}

	#endregion

	#region ノードの終端処理

	/// <summary>
	/// Pickup takes priority over selection. A state whose sprite is missing falls through to the
	/// next state, ending at NormalSprite.
	/// </summary>
	public override void UpdateData()
	{
		//データが空で無ければ定期なのでイメージの表示を変更
		if (Data != null && listManager != null && uiBaseImage != null)
		{
			// ピックアップされているなら
			if (Data.IsPickuped && listManager.PickupedSprite != null)
			{
				uiBaseImage.sprite = listManager.PickupedSprite;
			}
			// 選択されているなら
			else if (Data.IsSelected && listManager.SelectedSprite != null)
			{
				uiBaseImage.sprite = listManager.SelectedSprite;
			}
			// 非選択
			else
			{
				uiBaseImage.sprite = listManager.NormalSprite;
			}
		}
	}
	#endregion

	#region リストイベント
	/// <summary>リストの基礎部分を押したらノード部にイベントが送信される</summary>
	/// <param name="eventData">イベント内容</param>
	public virtual void OnPointerClick(PointerEventData eventData)
	{
		// スクロール中は反応しない
		if (scrollList.ScrollRect.IsDragged)
		{
			// Clicks during a drag are ignored, so scrolling does not select or pick up rows.
			return;
		}

		// 何か選択状態にできれば
		if (IsSelectable)
		{
			// 押した時にピックアップされていない場合なら
			Data.IsSelected = !Data.IsSelected;
			// Selection toggles on every tap, but the sound plays here only for rows not yet
			// picked up. For a picked-up row, Pickup plays the sound instead, so it is not played
			// twice.
			if (!Data.IsPickuped)
			{
				// 音
		 		SoundManager.Instance.PlaySE(SE.ButtonTap);
			}
		}

		// Runs for non-selectable rows too, so any row can still be picked up and decided.
		Pickup();
	}

	/// <summary>ピックアップ状態イベント発生</summary>
	public override void Pickup()
	{
		if (Data == null)
		{
			return;
		}
		// 押した場所が現在ピックアップされていたとき、押した場所のピックアップを解除する
		if (Data.IsPickuped)
		{
			// Second tap on the picked-up row: the pickup flag stays set, listeners are told
			// again, and OnDecide is raised.
			listManager.OnPickup(Data);

			// 音
			SoundManager.Instance.PlaySE(SE.ButtonTap);

			// 表示を更新
			UpdateData();
			listManager.OnDecide(Data);

		}
		// 押した場所がピックアップされていなかったとき、押した場所をピックアップする
		else
		{
			// Every other pickup is cleared and all nodes are redrawn before this row is marked,
			// so only this item ends up picked up.
			listManager.ReleasePickupAll();
			Data.IsPickuped = true;
			UpdateData();
			// The content reacts to the new pickup before the manager's listeners are notified.
			scrollList.OnPickup(this);
			listManager.OnPickup(Data);
		}
	}

	#endregion

	#endregion
}
