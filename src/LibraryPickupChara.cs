/*
 * The enlarged pick-up area of the library. It exposes its left and right preview images and its
 * tap button. It forwards drag events to the carousel, so dragging here scrolls it. After a
 * carousel move it clears one preview.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LibraryPickupChara : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private RawImage left;

    [SerializeField]
    private RawImage right;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Carousel carousel;

    public RawImage Left { get { return left; } }

    public RawImage Right { get { return right; } }

    public Button Button { get { return button; } }

    /// <summary>
    /// 移動終了時に実行する
    /// LibraryNodeのUpdateで端が見切れないようにしているためその対策。
    /// 見切れると仮定して、alpha値を0にし、移動後に実行してもらう
    /// （移動する瞬間に実行すると片方が見えない状態になってしまう）
    /// </summary>
    public void MoveEnd(Carousel.MoveDir moveDir)
    {
        // A Left move clears the left image and any other direction clears the right one. A node's
        // Update repaints it once that node is within range.
        var chara = moveDir == Carousel.MoveDir.Left ? left : right;
        chara.color = Color.clear;
    }

    #region Implements for interface IDragHandler

    public void OnBeginDrag(PointerEventData data)
    {
        carousel.OnBeginDrag(data);
    }

    public void OnDrag(PointerEventData data)
    {
        carousel.OnDrag(data);
    }

    public void OnEndDrag(PointerEventData data)
    {
        carousel.OnEndDrag(data);
    }

    #endregion
}
