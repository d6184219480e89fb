/*
 * Extends ScrollRect to report whether a drag is in progress and to let dragging be turned off.
 * List nodes check IsDragged so that clicks during a drag are ignored. While CanDrag is false,
 * begin-drag and drag events are dropped, and DisableDrag also zeroes the velocity so a running
 * fling stops.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// リストのScrollRect部の基底クラス
/// </summary>
public class ListScrollRect : ScrollRect, IBeginDragHandler, IEndDragHandler
{
    #region プロパティ
    /// <summary>ドラッグ中かどうか</summary>
    public bool IsDragged { get; private set; }

    /// <summary>ドラッグ可能かどうか</summary>
    public bool CanDrag { get; private set; }
    #endregion

    #region UnityMonoBehaviour
    void Awake()
    {
        this.IsDragged = false;
        this.CanDrag = true;
    }
    #endregion

    #region UIイベント
    /// <summary>
	/// ドラッグ開始
	/// </summary>
	/// <param name="eventData">ドラッグの情報</param>
	public override void OnBeginDrag(PointerEventData eventData)
	{
		if (!this.CanDrag)
		{
			return;
		}
		base.OnBeginDrag(eventData);
		this.IsDragged = true;
	}

	/// <summary>
	/// ドラッグ中
	/// </summary>
	/// <param name="eventData">ドラッグの情報</param>
	public override void OnDrag(PointerEventData eventData)
	{
		if (!this.CanDrag)
		{
			return;
		}
		base.OnDrag(eventData);
	}

	/// <summary>
	/// ドラッグ終了
	/// </summary>
	/// <param name="eventData">ドラッグの情報</param>
	public override void OnEndDrag(PointerEventData eventData)
	{
		// This runs even while dragging is disabled, so IsDragged is reset at the end of each
		// drag.
		base.OnEndDrag(eventData);
		this.IsDragged = false;
	}
    #endregion

    #region メソッド
    /// <summary>ドラッグ不可にする</summary>
    public void DisableDrag()
    {
        this.CanDrag = false;
        this.velocity = Vector2.zero;
    }

    /// <summary>ドラッグ可にする</summary>
    public void EnableDrag()
    {
        this.CanDrag = true;
    }
    #endregion
}
