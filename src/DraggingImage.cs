/*
 * Floating card image that follows the pointer while a unit card is dragged and then decides where
 * the card lands. BeginDrag stores the card and loads its texture, and Drag moves the image.
 * EndDrag finds the nearest target slot by squared distance. A drop near a slot swaps the cards
 * unless another slot already holds a card with the same facial image. A far drop either hands the
 * card back or returns it to the card list.
 */
using System.Linq;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

public class DraggingImage : MonoBehaviour {
    private const int BigValue = 10000;
    /// <summary>
    /// Used both as the squared snap radius (a distance of 100) and as the Y coordinate that parks
    /// the image out of view.
    /// </summary>
    private const float SqrNearDist = 10000f;

    [SerializeField]
    private RawImage image;

    [SerializeField]
    private UnitEditCardBase[] targets;

    [SerializeField]
    private UnitEditCommonPart manager;

    private NetworkModel.UserCard data;
    private CardListManager listManager;

    public bool IsDragging { get; private set; }

    public void BeginDrag(NetworkModel.UserCard data) {
        this.data = data;
        SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(data.Master.GetCardFileName(), (tex) => image.texture = tex, CardMemoryCalclator.Scale);
        IsDragging = true;
    }

    public void Drag(Vector2 screenPos) {
        transform.position = GameUtility.ConvertScreenPosToWorldPos(screenPos);
    }

    public NetworkModel.UserCard EndDrag(MonoBehaviour from) {
        var minDist = float.MaxValue;
        UnitEditCardBase minCard = null;

        foreach (var target in targets) {
            var sqrDist = (target.transform.position - transform.position).sqrMagnitude;

            if (minDist > sqrDist) {
                minDist = sqrDist;
                minCard = target;
            }
        }

        // Parks the image far away rather than disabling it, and clears the drag flag before the
        // outcome is chosen.
        transform.SetPositionY(SqrNearDist);
        IsDragging = false;

        if (minDist < SqrNearDist) {
            // Refuses the drop when some slot other than the target and the source holds a card
            // with the same facial image. The dragged card is returned, so the caller keeps it.
            if (targets.Any((t) => t != minCard && t != from && t.Data != null && t.Data.Master.FacialImageId == data.Master.FacialImageId)) {
                return data;
            }

            // Returns the card that was in the target slot, or null if it was empty. The source
            // slot takes that card, so the two slots swap.
            var card = minCard.Data;
            minCard.SetCard(data);
            manager.IsChanged = true;
            
            return card;
        }

        // This is a drop away from every slot. A drag from a CardNode (exact type) gets its card
        // back unchanged. A drag from a unit slot sends the card to the list, and the returned
        // null empties that slot.
        if (from.GetType() == typeof(CardNode)) {
            return data;
        }

        if (listManager == null) {
            listManager = FindObjectOfType<CardListManager>();
        }

        listManager.ChangeData(null, data);
        manager.IsChanged = true;
        return null;
    }
}
