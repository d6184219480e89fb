/*
 * Lays out sort option buttons. Each combo item goes to the top list, the left list or the main
 * grid according to its categories, and any button whose type matches the selected one gets the
 * selected sprite. Tapping a button raises OnSelect with its item. Once an UpperRarity item has
 * appeared, the left list is shown and the grid's padding and spacing change to make room for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SortPopupManager : MonoBehaviour
{
    const int HasLeftPaddingLeft = 253;
    const int HasLeftPaddingTop = -104;
    const int HasLeftSpacingX = 11;

    [SerializeField]
    Transform topList;
    
    [SerializeField]
    Transform leftList;

    [SerializeField]
    GridLayoutGroup mainList;

    [SerializeField]
    Button nodeBase;

    [SerializeField]
    Sprite selectedSprite;

    [SerializeField]
    Transform separator;

    ComboType selectedType;

    public event Action<ComboBoxItem> OnSelect;

    public void Initialize(ComboType selectedType, List<ComboBoxItem> items)
    {
        this.selectedType = selectedType;

        var hasLowerRarity = false;
        foreach (var item in items)
        {
            if (item.Category.Contains(ComboCategory.Top))
            {
                addItem(topList, item);
            }
            else if (item.Category.Contains(ComboCategory.UpperRarity))
            {
                addItem(leftList, item);
                hasLowerRarity = true;
            }
            else if(hasLowerRarity && item.Category.Contains(ComboCategory.Rarity))
            {
                addItem(leftList, item);
            }
            else
            {
                // Before any UpperRarity item, a Type item moves the separator under the grid just
                // ahead of its own button.
                if (!hasLowerRarity && item.Category.Contains(ComboCategory.Type))
                {
                    separator.SetParent(mainList.transform);
                }
                addItem(mainList.transform, item);
            }
        }

        // レアリティに上書きがいるとき
        if (hasLowerRarity)
        {
            leftList.gameObject.SetActive(true);
            mainList.padding.left = HasLeftPaddingLeft;
            mainList.padding.top = HasLeftPaddingTop;
            mainList.spacing = new Vector2(HasLeftSpacingX, mainList.spacing.y);
        }
    }

    void addItem(Transform parent, ComboBoxItem item)
    {
        var node = Instantiate(nodeBase);
        node.gameObject.SetActive(true);
        // Tapping calls OnSelect directly, so a handler must be subscribed before any button is
        // used.
        node.onClick.AddListener(() => OnSelect(item));
        node.GetComponentInChildren<Text>().text = item.GetText();
        node.transform.SetParent(parent);

        // Matching is by ComboType, so every item of the selected type is highlighted.
        if (item.Type == selectedType) node.image.sprite = selectedSprite;
    }
}
