/*
 * Maps a RewardType, plus a master id for cards, items and collection items, to an icon file name
 * and a display name. Card, Item and CollectItem look the id up with GetByPK on their master; the
 * other handled types return fixed strings and ignore id, and any other type returns null.
 * GetIconAndName combines both and can start loading the icon's texture.
 */
using Donuts;
using Donuts.Common;
using UnityEngine;

public static class RewardTypeExtension
{
    public static string GetIconFileName(this RewardType type, long id = 0)
    {
        // id is read only by the Card, Item and CollectItem cases.
        switch (type)
        {
            case RewardType.Card:
                var card = CardMaster.GetByPK(id);
                return card.GetCardFaceFileName();
            case RewardType.Item:
                var item = ItemMaster.GetByPK(id);
                return item.GetItemFileName();
            case RewardType.Money:
                return "icon_gold.jpg";
            case RewardType.FriendPoint:
                return "icon_friend_point.jpg";
            case RewardType.Exp:
                return "action_04.png";
            case RewardType.CollectItem:
                var collectionItem = CollectionItemMaster.GetByPK(id);
                return collectionItem.GetItemFileName();
            case RewardType.ScenarioMemory:
                return "icon_memory.jpg";
            case RewardType.EventPoint:
                return "icon_event_point.jpg";
            case RewardType.SeventhCoin:
                return "icon_coin.jpg";
            default:
                return null;
        }
    }

    public static string GetName(this RewardType type, long id = 0)
    {
        // Handles the same cases as GetIconFileName, so each type with an icon also has a name.
        switch (type)
        {
            case RewardType.Card:
                var card = CardMaster.GetByPK(id);
                return card.CardName;
            case RewardType.Item:
                var item = ItemMaster.GetByPK(id);
                return item.ItemName;
            case RewardType.Money:
                return "ゴールジュ";
            case RewardType.FriendPoint:
                return "フレンドP";
            case RewardType.Exp:
                return "経験値";
            case RewardType.CollectItem:
                var collectionItem = CollectionItemMaster.GetByPK(id);
                return collectionItem.CollectionItemName;
            case RewardType.ScenarioMemory:
                return "メモリーシナリオ";
            case RewardType.EventPoint:
                return "イベントポイント";
            case RewardType.SeventhCoin:
                return "セブンスコイン";
            default:
                return null;
        }
    }

    public static string GetIconAndName(this RewardType type, System.Action<Texture2D> callback = null, long id = 0)
    {
        var fileName = type.GetIconFileName(id);
        var name = type.GetName(id);
        // The texture load is started only when a callback is given; the name is returned either
        // way, and the texture reaches the caller only through the callback.
        if (callback != null)
        {
            SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(fileName, callback);
        }

        return name;
    }
}
