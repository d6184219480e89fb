/*
 * Wraps one battle history record as list data, working out a win flag and a remarks string once
 * at construction so that list nodes only read stored values.
 */
#region

using System;

#endregion

public class BattleLogListData : IListData
{
    /// <summary>
    /// Values match the integer battleType in the history record, and only Defender (2) is compared
    /// against it.
    /// </summary>
    private enum Type
    {
        Attacker = 1,
        Defender,
    }

    #region プロパティ

    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    public NetworkModel.HistoryForBattleHistory History { get; private set; }

    public bool DidWin { get; private set; }

    public string Remarks { get; private set; }

    #endregion プロパティ

    public BattleLogListData(NetworkModel.HistoryForBattleHistory history)
    {
        this.IsSelected = true;
        this.History = history;
        // A win is a winOrLose of exactly 1, and every other value counts as a loss.
        this.DidWin = History.winOrLose == 1;
        this.setRemarks();
    }

    private void setRemarks()
    {
        var item = CollectionItemMaster.GetByPK(this.History.collectionItemId);
        var money = History.money;
        if (DidWin)
        {
            // On a win, the item line is added only when the item lookup is non-null and trapFlg
            // is false, and the money line only when money is positive. So item found plus money
            // 50 gives "<name> GET!\n50G GET!", and neither leaves Remarks null.
            if (item != null && !this.History.trapFlg)
            {
                Remarks = item.CollectionItemName + " GET!\n";
            }
            if (money > 0)
            {
                Remarks += money + "G GET!";
            }
        }
        else if (History.battleType == (int)Type.Defender)
        {
            // Losses with any other battleType keep Remarks null, and so does a Defender loss
            // whose item lookup returns null.
            if (item == null)
            {
                return;
            }
            var itemName = item.CollectionItemName;
            Remarks = itemName + "\n" +
                      (this.History.trapFlg
                          ? MessageManager.GetMessage(MessageID.BattleLogCollectGuard)
                          : MessageManager.GetMessage(MessageID.BattleLogItemStolen));
        }
    }
}
