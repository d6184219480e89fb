using UnityEngine;

using Donuts;

/// <summary>
/// Data of FriendCallNode.
/// </summary>
public class GuestListData : IListData
{
    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    /// <summary>
    /// Chart of type to display on icon.
    /// </summary>
    public ChartType ChartType { get; private set; }

    /// <summary>
    /// Data of guest.
    /// </summary>
    public NetworkModel.Guest Data { get; private set; }

    /// <summary>
    /// Configure Data.
    /// </summary>
    public GuestListData(ChartType chartType, NetworkModel.Guest data)
    {
        ChartType = chartType;
        Data = data;
    }
}
