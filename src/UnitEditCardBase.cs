/*
 * Base for draggable unit-edit slot cards. A drag from a filled slot hands the card to
 * DraggingImage and hides this slot's image. On release the slot takes whatever EndDrag returns,
 * so it swaps, keeps or empties its card. A long tap opens the detail popup and blocks dragging
 * until it closes. Subclasses draw the card in onChangeData.
 */
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Donuts;

/// <summary>
/// ドラッグ可能な編成カードの基底クラス
/// </summary>
public abstract class UnitEditCardBase : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
    [SerializeField]
    protected RawImage myImage;

    [SerializeField]
    private DraggingImage draggingImage;

    [SerializeField]
    private LongTapController longTapController;

    [SerializeField]
    private UnitEditInfoBase info;

    private bool isDragging;
    /// <summary>
    /// Cleared while the detail popup is open.
    /// </summary>
    private bool canDrag = true;

    public UserCard Data { get; private set; }

    /// <summary>
    /// The status getters give 0 for an empty slot, so totals can add up every slot.
    /// </summary>
    public long HP {
        get { return Data != null ? Data.hp : 0; }
    }

    public long Atk {
        get { return Data != null ? Data.atk : 0; }
    }

    public long Cost {
        get { return Data != null ? Data.Master.Cost : 0; }
    }

    public void SetCard(UserCard data) {
        Data = data;

        if (Data != null) {
            onChangeData();

        } else {
            onDisable();
        }

        // Notifies listeners after every card change, including emptying the slot.
        info.UpdateNumber();
    }
    
    public void OnBeginDrag(PointerEventData data) {
        if (canDrag && Data != null) {
            // Ignores the drag while the DraggingImage is already carrying a card.
            if (draggingImage.IsDragging) {
                return;
            }

            draggingImage.BeginDrag(Data);
            isDragging = true;
            // Hides this slot's image during the drag. SetCard on release redraws it or leaves it
            // cleared.
            onDisable();
            longTapController.DisableLongTap();
        }
    }

    public void OnDrag(PointerEventData data) {
        if (isDragging && canDrag) {
            draggingImage.Drag(data.position);
        }
    }

    public void OnEndDrag(PointerEventData data) {
        if (isDragging) {
            // Passing this as the source keeps this slot out of EndDrag's duplicate check.
            SetCard(draggingImage.EndDrag(this));
            isDragging = false;
            longTapController.EnableLongTap();
        }
    }

    public void OnLongTap() {
        if (Data == null) {
            return;
        }

        canDrag = false;

        BasePopUp<IdolDetailPopup>.CreateInstance((popup) => {
            popup.Manager.SetUserCard(Data, popup.Show);

            popup.OnClose += () => {
                canDrag = true;

                // Redraws only when the popup reports a type change.
                if (popup.Manager.TypeChanged) {
                    onChangeData();
                }
            };
        }, PopUpAlphaType.Light);
    }

    protected abstract void onChangeData();


    protected virtual void onDisable() {
        myImage.enabled = false;
    }
}
