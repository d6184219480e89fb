/*
 * Builds one fever time result row from a gained amount and an icon type, and picks the image file
 * and label for that type. Only the Item type reads the item master by itemId, and only that type
 * marks the row as not a point reward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;
using Donuts.Master;
using Donuts.Model;

/// <summary>
/// Data of FeverTimeResultNode.
/// </summary>
public class FeverTimeResultListData : IListData
{
    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    /// <summary>
    /// IsPoint.
    /// </summary>
    public bool IsPoint { get; private set; }

    /// <summary>
    /// GetNumber.
    /// </summary>
    public long GetNumber { get; private set; }

    /// <summary>
    /// FeverTimeResult icon name.
    /// </summary>
    public string IconName { get; private set; }

    /// <summary>
    /// FeverTimeResult image path.
    /// </summary>
    public string ImagePath { get; private set; }

    /// <summary>
    /// Configure Data.
    /// </summary>
    public FeverTimeResultListData(long getNumber, FeverIconType type, long itemId = 0)
    {
        IsSelected = false;
        IsPickuped = false;
        // Every type is a point reward except Item, which clears this flag below.
        // FeverTimeResultNode uses the flag to choose the frame sprite.
        IsPoint = true;

        GetNumber = getNumber;
        // A type that is not listed here leaves ImagePath and IconName null.
        switch (type)
        {
            case FeverIconType.Exp:
                ImagePath = "action_04.png";
                IconName = "経験値";
                break;
            case FeverIconType.Money:
                ImagePath = "action_12.png";
                IconName = "ゴールジュ";
                break;
            case FeverIconType.StaminaRecovery:
                ImagePath = "action_06.png";
                IconName = "SP";
                break;
            case FeverIconType.CharismaRecovery:
                ImagePath = "action_05.png";
                IconName = "CP";
                break;
            case FeverIconType.FriendPoint:
                ImagePath = "action_13.png";
                IconName = "FP";
                break;
            case FeverIconType.Item:
                // The image file and label come from the item master row for itemId rather than
                // from fixed values. Because itemId defaults to 0, an Item row needs the item ID
                // passed in.
                ItemMaster item = ItemMaster.GetByPK(itemId);
                ImagePath = item.GetItemFileName();
                IconName = item.ItemName;
                IsPoint = false;
                break;
        }
    }
}
