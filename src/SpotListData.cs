/*
 * Row data for a scouting spot, holding the load parameter, the scout entry and three drop slots
 * built from the spot's drop table. A slot whose drop is not obtained shows the shared placeholder
 * texture. An obtained slot loads a card face or a collection image by file name.
 */
using NetworkModel;
using UnityEngine;
public class SpotListData : IListData
{
    public struct ItemData
    {
        private Texture2D noItemTexture;

        private string fileName;

        public ItemData(Texture2D noItemTexture, bool isObtained, int dropType, int dropId)
        {
            // Every struct field must be assigned in the constructor, so both start null and only
            // one is then set.
            this.noItemTexture = null;
            this.fileName = null;
            if (!isObtained)
            {
                this.noItemTexture = noItemTexture;
            }
            else if (dropType == ItemType.CARD)
            {
                this.fileName = CardMaster.GetCardFaceFileName((long)dropId);
            }
            else
            {
                // Non-card drops use a zero-padded four-digit id; for example, id 7 gives
                // collect_0007.jpg.
                this.fileName = "collect_" + dropId.ToString("D4") + ".jpg";
            }
        }

        public void GetTexture(System.Action<Texture2D> callback)
        {
            // A set placeholder means the drop was not obtained, so the callback runs at once with
            // no load.
            if (noItemTexture != null)
            {
                callback(noItemTexture);
            }
            else
            {
                ResourceManager.Instance.LoadTexture(fileName, callback);
            }
        }
    }
    public bool IsSelected
    {
        get;
        set;
    }
    /// <summary>
    /// 一覧から拾われたかどうか
    /// </summary>
    public bool IsPickuped
    {
        get;
        set;
    }

    public ScoutLoadParameter LoadParam { get; private set; }

    public Scout Data { get; private set; }


    public ItemData[] Items { get; private set; }

    public SpotListData(ScoutLoadParameter loadParam, Scout scoutData, Texture2D noItemTexture)
    {
        LoadParam = loadParam;
        Data = scoutData;
        var drop = scoutData.Master.DropMaster;
        Items = new ItemData[3];
        Items[0] = new ItemData(noItemTexture, Data.getItem1, drop.Drop_1Type, drop.Drop_1Id);
        Items[1] = new ItemData(noItemTexture, Data.getItem2, drop.Drop_2Type, drop.Drop_2Id);
        Items[2] = new ItemData(noItemTexture, Data.getItem3, drop.Drop_3Type, drop.Drop_3Id);
    }
}
