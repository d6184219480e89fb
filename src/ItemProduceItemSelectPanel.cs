/*
 * Builds the item selection panel: a carousel of the card's potential types and, for the picked
 * type, its items. Initialize queues four item texture loads per card type, then a step storing
 * them in per-type dictionaries, then a step building carousel nodes; picking a node shows arrows
 * and fills the items through UpdateInfo, which needs those dictionaries to be ready.
 */
using System.Collections.Generic;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ItemProduceItemSelectPanel : MonoBehaviour
{
    private ItemProduceItemSelectManager manager;
    [SerializeField] Text itemInfoText;
    [SerializeField] Text itemKindText;
    [SerializeField] Carousel carousel;
    [SerializeField] TypeNode nodeBase;
    [SerializeField] ItemProduceItems[] items;
    List<CardMaster> potentialGroup = new List<CardMaster>();
    Dictionary<CardType, List<Texture>> typeItemImageDict = new Dictionary<CardType, List<Texture>>();
    Dictionary<CardType, List<long>> typeItemIdDict = new Dictionary<CardType, List<long>>();

    [SerializeField] private Button leftArrow;
    [SerializeField] private Button rightArrow;
    private SsSprite leftArrowAnim;
    private SsSprite rightArrowAnim;

    public void Initialize(TaskQueue initTask, UserCard card)
    {
        leftArrowAnim = leftArrow.GetComponentInChildren<SsSprite>();
        rightArrowAnim = rightArrow.GetComponentInChildren<SsSprite>();

        foreach (var item in items)
        {
            item.Initialize(card);
        }

        foreach (var e in System.Enum.GetValues(typeof(CardType)))
        {
            if ((CardType)e != CardType.NoType)
            {
                var cardType = (CardType)e;
                List<Texture> typeItemTextures = new List<Texture>();
                List<long> typeItemIds = new List<long>();
                // Maps each type to a block of four ids: type value 2 gives 4, so ids 10 to 13
                // from the offsets 6 to 9 below.
                var curNum = (((int)e - 1) % 5) * 4;
                createTypeItemLists(initTask, curNum, typeItemTextures, typeItemIds);
                // Queued after that type's loads, so the lists are full when added.
                initTask.Enqueue(() =>
                {
                    typeItemIdDict.Add(cardType, typeItemIds);
                    typeItemImageDict.Add(cardType, typeItemTextures);

                    initTask.Next();
                });
            }
        }

        initTask.Enqueue(() =>
        {
            // Same matching as the potential panel: potentials in the order of the masters sharing
            // the card's group.
            potentialGroup = MasterBase<CardMaster>.FindAll(m => m.PotentialGroup == card.Potential.potentialGroup);

            var potentialList = new List<Potential>();
            foreach (var master in potentialGroup)
            {
                foreach (var potential in card.Potential.potentialList)
                {
                    if (potential.cardTypeId != master.CardTypeId) continue;

                    potentialList.Add(potential);
                }
            }

            leftArrow.onClick.AddListener(() => carousel.MovePickup(Carousel.MoveDir.Left));
            rightArrow.onClick.AddListener(() => carousel.MovePickup(Carousel.MoveDir.Right));

            var typeNodes = potentialList.Select(c =>
            {
                var item = UnityEngine.Object.Instantiate(nodeBase);
                var cardTypeMaster = CardTypeMaster.GetByPK(c.cardTypeId);
                item.Initialize(() =>
                {
                    // The left arrow is hidden on the first node and the right arrow on the last;
                    // visible arrows replay their animation.
                    leftArrow.gameObject.SetActive(potentialList[0].cardTypeId != c.cardTypeId);
                    rightArrow.gameObject.SetActive(potentialList[potentialList.Count - 1].cardTypeId != c.cardTypeId);
                    if (leftArrow.gameObject.activeSelf)
                    {
                        GameUtility.Replay(leftArrowAnim);
                    }
                    if (rightArrow.gameObject.activeSelf)
                    {
                        GameUtility.Replay(rightArrowAnim);
                    }

                    UpdateInfo(c,cardTypeMaster);
                });
                item.SetData(cardTypeMaster.TypeName);
                return item;
            }).ToArray();

            // The carousel starts at the first node.
            carousel.Initialize(typeNodes, 0, false);

            initTask.Next();
        });
    }

    /// <summary>
    /// Looks up the potential's type in both dictionaries; the item name comes from its first id
    /// with "(S)" removed. Slot i gets texture i and id i, so there must be no more item slots than
    /// the four entries per type.
    /// </summary>
    public void UpdateInfo(Potential potential, CardTypeMaster master)
    {
        var items = typeItemImageDict[(CardType)potential.cardTypeId];
        var itemIds = typeItemIdDict[(CardType)potential.cardTypeId];

        var itemMaster = ItemMaster.GetByPK(itemIds[0]);
        var itemName = itemMaster.ItemName.Replace("(S)", string.Empty);
        itemKindText.text = itemName;
        itemInfoText.text = MessageManager.GetMessage(MessageID.ItemProduceItemDescribe, master.TypeName);
        for (int i = 0; i < this.items.Length; i++)
        {
            this.items[i].SetData(items[i], itemIds[i], potential);
        }
    }

    private void createTypeItemLists(TaskQueue initTask, long curNum, List<Texture> itemTextures, List<long> itemIds)
    {
        for (int i = 6; i <= 9; i++)
        {
            setTextureIdToItemList(initTask, curNum, i, itemTextures, itemIds);
        }
    }

    private void setTextureIdToItemList(TaskQueue initTask, long curNum, long offset, List<Texture> itemTextures, List<long> itemIds)
    {
        // File names use four digits, e.g. id 10 becomes item_0010.jpg; the texture and id are
        // added together so the two lists stay aligned.
        initTask.EnqueueLoadTexture("item_" + (curNum + offset).ToString("D4") + ".jpg", t =>
        {
            itemTextures.Add(t);
            itemIds.Add(curNum + offset);
        });
    }
}
